using System;
using System.IO;
using System.Linq;
using CookieSpy.Client.Adapters;
using CookieSpy.Client.Model;
using Xunit;

namespace CookieSpy.Client.Tests
{
	public class InternetExplorerAdapterTests : IDisposable
	{
		static readonly DateTime Expiry = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);
		readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		readonly InternetExplorerAdapter adapter;

		public InternetExplorerAdapterTests()
		{
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "a.txt"),
				Record("id", "42", "example.com/", 1) + Record("pref", "dark", "example.com/app/", 0));
			File.WriteAllText(Path.Combine(folder, "b.txt"), Record("s", "x", "other.org/", 0x2000));
			adapter = new InternetExplorerAdapter(folder);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		static string Record(string name, string value, string hostPath, int flags)
		{
			long time = Expiry.ToFileTimeUtc();
			return string.Join("\n", name, value, hostPath, flags, time & 0xFFFFFFFF, time >> 32, 0, 0, "*") + "\n";
		}

		[Fact]
		public void ReadsEveryCookieOfEveryFile()
		{
			Assert.True(adapter.IsInstalled);
			var cookies = adapter.GetCookies().OrderBy(c => c.Name).ToList();

			Assert.Equal(new[] { "example.com/:id=42", "example.com/app/:pref=dark", "other.org/:s=x" },
				cookies.Select(c => c.Domain + c.Path + ":" + c.Name + "=" + c.Value));
			Assert.All(cookies, c => Assert.Equal(Expiry, c.Expires.Value.ToUniversalTime()));
			Assert.Equal(new[] { true, false, false }, cookies.Select(c => c.Secure));
			Assert.Equal(new[] { false, false, true }, cookies.Select(c => c.HttpOnly));
		}

		[Fact]
		public void DeletingRemovesRecordsAndEmptiedFiles()
		{
			Assert.True(adapter.DeleteCookies(new[]
			{
				new Cookie("pref", "", "/app/", "example.com"),
				new Cookie("s", "", "/", "other.org")
			}));

			Assert.Equal(Record("id", "42", "example.com/", 1), File.ReadAllText(Path.Combine(folder, "a.txt")));
			Assert.False(File.Exists(Path.Combine(folder, "b.txt")));
		}
	}
}
