using Common.Helpers;

namespace CookieSpy.Client.Adapters
{
	class ChromiumAdapter : ChromiumBaseAdapter
	{
		public ChromiumAdapter()
			: base("chrome", "Chromium", BrowserUtils.GetChromiumCookiesPath())
		{
		}
	}
}
