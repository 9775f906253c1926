/*
 * Opera's cookies4.dat (Opera before version 15): a big-endian header, then tagged records. A
 * domain or path record opens a level that the flag 0x84 or 0x85 closes, so a cookie's domain and
 * path are the names of the levels around it. Deleting rewrites the file without the deleted
 * cookies' records; updating is not supported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Helpers;
using CookieSpy.Client.Helpers;
using CookieSpy.Client.Model;
using CookieSpy.Client.Properties;
using CookieSpy.Client.ViewModels;

namespace CookieSpy.Client.Adapters
{
	public class OperaAdapter : BrowserAdapterBase
	{
		const uint DomainTag = 0x01;
		const uint PathTag = 0x02;
		const uint CookieTag = 0x03;
		const uint DomainEndFlag = 0x84;
		const uint PathEndFlag = 0x85;
		const uint DomainNameTag = 0x1E;
		const uint PathNameTag = 0x1D;
		const uint NameTag = 0x10;
		const uint ValueTag = 0x11;
		const uint ExpiresTag = 0x12;
		const uint SecureFlag = 0x99;

		readonly string cookiesPath;

		public OperaAdapter()
			: this("opera", "Opera", BrowserUtils.GetOperaCookiesPath())
		{
		}

		public OperaAdapter(string processName, string name, string cookiesPath)
			: base(name, processName)
		{
			this.cookiesPath = cookiesPath;
		}

		public override bool IsInstalled
		{
			get { return File.Exists(cookiesPath); }
		}

		public override CookieCollection GetCookies()
		{
			var cookies = new CookieCollection();
			cookies.AddRange(ReadStore().Records.Select(x => x.Cookie).Where(x => x != null));
			return cookies;
		}

		public override bool UpdateCookies(CookieViewModel oldCookie, CookieViewModel newCookie)
		{
			throw new InvalidOperationException("Updating cookies for Opera is not implemented yet.");
		}

		/// <summary>
		/// Writes the header and every record back as read, leaving out the records of the cookies
		/// with a deleted cookie's domain, path and name.
		/// </summary>
		protected override bool DeleteCookiesCore(Cookie[] cookies)
		{
			Store store = ReadStore();
			var stream = new MemoryStream();
			stream.WriteUInt32(store.FileVersion);
			stream.WriteUInt32(store.AppVersion);
			stream.WriteUInt16((ushort)store.IdTagLength);
			stream.WriteUInt16((ushort)store.LengthLength);

			foreach (Record record in store.Records)
			{
				if (record.Cookie != null && cookies.Any(x => x.Domain == record.Cookie.Domain &&
					x.Path == record.Cookie.Path && x.Name == record.Cookie.Name)) continue;

				stream.WriteTagId(record.Tag, store.IdTagLength);
				if (record.Payload == null) continue;
				stream.WritePayloadLength((uint)record.Payload.Length, store.LengthLength);
				stream.Write(record.Payload, 0, record.Payload.Length);
			}

			File.WriteAllBytes(cookiesPath, stream.ToArray());
			return true;
		}

		Store ReadStore()
		{
			try
			{
				var stream = new MemoryStream(File.ReadAllBytes(cookiesPath));
				var store = new Store
				{
					FileVersion = stream.ReadUInt32(),
					AppVersion = stream.ReadUInt32(),
					IdTagLength = stream.ReadUInt16(),
					LengthLength = stream.ReadUInt16()
				};

				// The names of the open levels, the outermost first.
				var domains = new List<string>();
				var paths = new List<string>();

				while (stream.Position < stream.Length)
				{
					var record = new Record { Tag = stream.ReadTagID(store.IdTagLength) };
					store.Records.Add(record);

					if (BigEndianBitUtils.IsFlag(record.Tag))
					{
						if (record.Tag == DomainEndFlag) domains.RemoveAt(domains.Count - 1);
						else if (record.Tag == PathEndFlag) paths.RemoveAt(paths.Count - 1);
						continue;
					}

					record.Payload = new byte[stream.ReadPayloadLength(store.LengthLength)];
					if (stream.Read(record.Payload, 0, record.Payload.Length) != record.Payload.Length)
					{
						throw new EndOfFileException();
					}

					if (record.Tag == DomainTag)
					{
						domains.Add(ReadFields(record.Payload, store.IdTagLength, DomainNameTag).Name);
					}
					else if (record.Tag == PathTag)
					{
						paths.Add(ReadFields(record.Payload, store.IdTagLength, PathNameTag).Name);
					}
					else if (record.Tag == CookieTag)
					{
						Cookie fields = ReadFields(record.Payload, store.IdTagLength, NameTag);
						record.Cookie = CreateCookieSafe(
							string.Join(".", Enumerable.Reverse(domains)),
							"/" + string.Join("/", paths),
							fields.Name,
							fields.Value,
							expires: fields.Expires,
							secure: fields.Secure);
					}
				}

				return store;
			}
			catch (EndOfFileException)
			{
				throw new BrowserAdapterException(string.Format(Resources.CookiesReadError, cookiesPath));
			}
		}

		/// <summary>
		/// The sub-records of a payload: the one tagged nameTag as Name and, for a cookie, its value,
		/// expiry and secure flag. The others are skipped.
		/// </summary>
		static Cookie ReadFields(byte[] payload, uint idTagLength, uint nameTag)
		{
			var stream = new MemoryStream(payload);
			var fields = new Cookie();
			bool isCookie = nameTag == NameTag;

			while (stream.Position < stream.Length)
			{
				uint tag = stream.ReadTagID(idTagLength);
				if (BigEndianBitUtils.IsFlag(tag)) fields.Secure |= isCookie && tag == SecureFlag;
				else if (tag == nameTag) fields.Name = stream.ReadString();
				else if (isCookie && tag == ValueTag) fields.Value = stream.ReadString();
				else if (isCookie && tag == ExpiresTag) fields.Expires = stream.ReadDate();
				else stream.ReadUnknown();
			}

			return fields;
		}

		class Store
		{
			public uint FileVersion;
			public uint AppVersion;
			public uint IdTagLength;
			public uint LengthLength;
			public readonly List<Record> Records = new List<Record>();
		}

		/// <summary>
		/// A record as read: a flag has no payload; Cookie is set for a cookie record.
		/// </summary>
		class Record
		{
			public uint Tag;
			public byte[] Payload;
			public Cookie Cookie;
		}
	}
}
