/*
 * Maxthon 3 keeps the cookies of its guest account in a SQLite file with Chromium's cookies table.
 * The path comes from GetGuestCookieFilePath each time the store is opened, so a derived class
 * may set what it returns after this constructor has run.
 */
using Common.Helpers;

namespace CookieSpy.Client.Adapters
{
	public class Maxton3Adapter : ChromiumBaseAdapter
	{
		public Maxton3Adapter()
			: base("maxthon", "Maxthon 3", null)
		{
		}

		protected override string CookiesFilePath
		{
			get { return GetGuestCookieFilePath(); }
		}

		protected virtual string GetGuestCookieFilePath()
		{
			return BrowserUtils.GetMaxthon3GuestCookiesPath();
		}
	}
}
