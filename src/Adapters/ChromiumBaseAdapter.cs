/*
 * The SQLite store of Chromium and the browsers built on it (Chrome, Comodo Dragon, Maxthon 3):
 * table cookies, expiry in microseconds since 1601-01-01 UTC, 0 for a session cookie.
 */
using System;

namespace CookieSpy.Client.Adapters
{
	public class ChromiumBaseAdapter : SqLiteAdapterBase
	{
		static readonly DateTime Epoch = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		readonly string cookiesPath;

		public ChromiumBaseAdapter(string processName, string name, string cookiesPath)
			: base(name, processName, "cookies", "host_key", "expires_utc", "secure", "httponly")
		{
			this.cookiesPath = cookiesPath;
		}

		protected override string CookiesFilePath
		{
			get { return cookiesPath; }
		}

		protected override DateTime? ToExpires(long storedValue)
		{
			if (storedValue == 0) return null;
			return Epoch.AddTicks(storedValue * 10).ToLocalTime();
		}

		protected override long FromExpires(DateTime? expires)
		{
			if (!expires.HasValue) return 0;
			return (expires.Value.ToUniversalTime() - Epoch).Ticks / 10;
		}
	}
}
