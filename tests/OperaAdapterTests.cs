using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Common.Helpers;
using CookieSpy.Client.Adapters;
using CookieSpy.Client.Model;
using Xunit;

namespace CookieSpy.Client.Tests
{
	public class OperaAdapterTests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		readonly string path;

		public OperaAdapterTests()
		{
			Directory.CreateDirectory(folder);
			path = Path.Combine(folder, "cookies4.dat");
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		// com { example { a (expiry, last used, secure); path a { path b { b } } } }
		static List<byte[]> Records()
		{
			return new List<byte[]>
			{
				Header(),
				Record(0x01, Field(0x1E, "com")),
				Record(0x01, Field(0x1E, "example"), Field(0x1F, new byte[] { 1 })),
				Record(0x03, Field(0x10, "a"), Field(0x11, "1"), Field(0x12, new byte[] { 0x50, 0, 0, 0 }),
					Field(0x13, new byte[] { 0x50, 0, 0, 1 }), new byte[] { 0x99 }),
				Record(0x02, Field(0x1D, "a")),
				Record(0x02, Field(0x1D, "b")),
				Record(0x03, Field(0x10, "b"), Field(0x11, "2")),
				Flag(0x85), Flag(0x85), Flag(0x84), Flag(0x84)
			};
		}

		static byte[] Header()
		{
			var stream = new MemoryStream();
			stream.WriteUInt32(0x1000);
			stream.WriteUInt32(0x2000);
			stream.WriteUInt16(1);
			stream.WriteUInt16(2);
			return stream.ToArray();
		}

		static byte[] Record(uint tag, params byte[][] fields)
		{
			byte[] payload = fields.SelectMany(x => x).ToArray();
			var stream = new MemoryStream();
			stream.WriteTagId(tag, 1);
			stream.WritePayloadLength((uint)payload.Length, 2);
			stream.Write(payload, 0, payload.Length);
			return stream.ToArray();
		}

		static byte[] Field(uint tag, string text)
		{
			return Field(tag, Encoding.ASCII.GetBytes(text));
		}

		// A sub-record: its tag, a 2-byte length, the bytes.
		static byte[] Field(uint tag, byte[] bytes)
		{
			var stream = new MemoryStream();
			stream.WriteTagId(tag, 1);
			stream.WriteUInt16((ushort)bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
			return stream.ToArray();
		}

		static byte[] Flag(uint tag)
		{
			return new[] { (byte)tag };
		}

		OperaAdapter Write(IEnumerable<byte[]> records)
		{
			File.WriteAllBytes(path, records.SelectMany(x => x).ToArray());
			return new OperaAdapter("opera", "Opera", path);
		}

		[Fact]
		public void ReadsFullDomainPathExpiryAndSecureFlag()
		{
			CookieCollection cookies = Write(Records()).GetCookies();

			Assert.Equal(new[] { "example.com / a 1", "example.com /a/b b 2" },
				cookies.Select(x => x.Domain + " " + x.Path + " " + x.Name + " " + x.Value));
			Assert.Equal(TimeUtils.FromUInt64(0x50000000), cookies[0].Expires);
			Assert.True(cookies[0].Secure);
			Assert.Null(cookies[1].Expires);
			Assert.False(cookies[1].Secure);
		}

		[Fact]
		public void DeleteRewritesEveryOtherRecordAsItWas()
		{
			List<byte[]> records = Records();
			OperaAdapter adapter = Write(records);

			Assert.True(adapter.DeleteCookies(new[] { new Cookie("a", "1", "/", "example.com") }));

			records.RemoveAt(3);
			Assert.Equal(records.SelectMany(x => x).ToArray(), File.ReadAllBytes(path));
			Assert.Equal("b", adapter.GetCookies().Single().Name);
		}

		[Fact]
		public void FileEndingInsideARecordCannotBeRead()
		{
			byte[] data = Records().Take(4).SelectMany(x => x).ToArray();
			File.WriteAllBytes(path, data.Take(data.Length - 3).ToArray());

			var error = Assert.Throws<BrowserAdapterException>(() => new OperaAdapter("opera", "Opera", path).GetCookies());
			Assert.Contains(path, error.Message);
		}
	}
}
