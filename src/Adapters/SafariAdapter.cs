using System.IO;
using System.Runtime.CompilerServices;
using Common.Helpers;
using CookieSpy.Client.Model;
using CookieSpy.Client.Properties;
using CookieSpy.Client.ViewModels;

namespace CookieSpy.Client.Adapters
{
	internal class SafariAdapter : BrowserAdapterBase
	{
		BrowserAdapterBase specificAdapter;

		public SafariAdapter()
			: base("Safari", null)
		{
		}

		public override CookieCollection GetCookies()
		{
			try
			{
				return SpecificAdapter.GetCookies();
			}
			catch (InvalidFileFormatException)
			{
				throw new BrowserAdapterException(string.Format(Resources.CookiesReadError, BrowserUtils.GetSafariBinaryCookiesPath()));
			}
		}

		public override bool IsInstalled { get { return SpecificAdapter.IsInstalled; } }

		protected override bool DeleteCookiesCore(Cookie[] cookies)
		{
			return SpecificAdapter.DeleteCookies(cookies);
		}

		public override bool UpdateCookies(CookieViewModel oldCookie, CookieViewModel newCookie)
		{
			return SpecificAdapter.UpdateCookies(oldCookie, newCookie);
		}

		BrowserAdapterBase SpecificAdapter
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				if (specificAdapter == null)
				{
					specificAdapter = CreateSpecificAdapter();
				}

				return specificAdapter;
			}
		}

		static BrowserAdapterBase CreateSpecificAdapter()
		{
			string safariBinaryCookiesPath = BrowserUtils.GetSafariBinaryCookiesPath();
			return File.Exists(safariBinaryCookiesPath) ? (BrowserAdapterBase)new SafariBinaryAdapter() : new SafariXmlAdapter();
		}
	}
}
