/*
 * Reads the cookies of Safari's Cookies.binarycookies: "cook", a big-endian page count and page
 * sizes, then pages of little-endian cookie records whose dates count seconds since 2001-01-01
 * UTC. Deleting and updating are not supported.
 */
using System;
using System.IO;
using System.Text;
using Common.Helpers;
using CookieSpy.Client.Helpers;
using CookieSpy.Client.Model;
using CookieSpy.Client.Properties;
using CookieSpy.Client.ViewModels;

namespace CookieSpy.Client.Adapters
{
	class SafariBinaryAdapter : BrowserAdapterBase
	{
		const int SecureFlag = 1;
		const int HttpOnlyFlag = 4;
		static readonly DateTime Epoch = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public SafariBinaryAdapter()
			: base(null, null)
		{ }

		public override bool IsInstalled
		{
			get { return File.Exists(BrowserUtils.GetSafariBinaryCookiesPath()); }
		}

		public override CookieCollection GetCookies()
		{
			byte[] data = File.ReadAllBytes(BrowserUtils.GetSafariBinaryCookiesPath());

			if (data.Length < 8 || Encoding.ASCII.GetString(data, 0, 4) != "cook")
			{
				throw new InvalidFileFormatException("The file does not start with 'cook'.");
			}

			var cookies = new CookieCollection();
			try
			{
				int pageCount = BigEndianBitUtils.ToInt32(data, 4);
				int pageStart = 8 + 4 * pageCount;
				for (int page = 0; page < pageCount; page++)
				{
					ReadPage(data, pageStart, cookies);
					pageStart += BigEndianBitUtils.ToInt32(data, 8 + 4 * page);
				}
			}
			catch (ArgumentException ex)
			{
				throw new InvalidFileFormatException(ex.Message);
			}
			return cookies;
		}

		static void ReadPage(byte[] data, int pageStart, CookieCollection cookies)
		{
			int cookieCount = BitConverter.ToInt32(data, pageStart + 4);
			for (int i = 0; i < cookieCount; i++)
			{
				int start = pageStart + BitConverter.ToInt32(data, pageStart + 8 + 4 * i);
				int flags = BitConverter.ToInt32(data, start + 8);

				Cookie cookie = CreateCookieSafe(
					ReadString(data, start + BitConverter.ToInt32(data, start + 16)),
					ReadString(data, start + BitConverter.ToInt32(data, start + 24)),
					ReadString(data, start + BitConverter.ToInt32(data, start + 20)),
					ReadString(data, start + BitConverter.ToInt32(data, start + 28)),
					expires: Epoch.AddSeconds(BitConverter.ToDouble(data, start + 40)).ToLocalTime(),
					secure: (flags & SecureFlag) != 0,
					httpOnly: (flags & HttpOnlyFlag) != 0);

				if (cookie != null) cookies.Add(cookie);
			}
		}

		static string ReadString(byte[] data, int start)
		{
			int end = Array.IndexOf(data, (byte)0, start);
			if (end < 0) throw new ArgumentException("A cookie's text has no end.");
			return Encoding.UTF8.GetString(data, start, end - start);
		}

		public override bool UpdateCookies(CookieViewModel oldCookie, CookieViewModel newCookie)
		{
			throw new InvalidOperationException("Updating cookies for your version of Safari is not implemented yet.");
		}

		protected override bool DeleteCookiesCore(Cookie[] cookies)
		{
			throw new BrowserAdapterException(Resources.DeleteingCookiesNotImpl);
		}
	}
}
