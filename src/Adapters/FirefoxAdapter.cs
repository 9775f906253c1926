/*
 * The SQLite store of Firefox and Pale Moon: table moz_cookies, expiry in seconds since
 * 1970-01-01 UTC. Without a path it reads the default profile that profiles.ini names.
 */
using System;
using Common.Helpers;

namespace CookieSpy.Client.Adapters
{
	public class FirefoxAdapter : SqLiteAdapterBase
	{
		readonly string cookiesPath;

		public FirefoxAdapter()
			: this("firefox", "Mozilla Firefox", null)
		{
		}

		public FirefoxAdapter(string processName, string name, string cookiesPath)
			: base(name, processName, "moz_cookies", "host", "expiry", "isSecure", "isHttpOnly")
		{
			this.cookiesPath = cookiesPath;
		}

		protected override string CookiesFilePath
		{
			get { return cookiesPath ?? BrowserUtils.GetFirefoxCookiesPath(); }
		}

		protected override DateTime? ToExpires(long storedValue)
		{
			return TimeUtils.FromUInt64((ulong)Math.Max(0, storedValue));
		}

		protected override long FromExpires(DateTime? expires)
		{
			if (!expires.HasValue) return 0;
			return new DateTimeOffset(expires.Value).ToUnixTimeSeconds();
		}
	}
}
