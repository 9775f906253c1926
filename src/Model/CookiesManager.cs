/*
 * Keeps the set of protected cookies for each browser and looks up details about known cookies. A
 * single instance loads the protection entries from settings when it is constructed, into a
 * dictionary keyed by browser name in which each entry holds lowercase cookie keys. SetProtection
 * updates both that dictionary and the settings collection, which is written to disk the next time
 * settings are saved. Known-cookie details are fetched asynchronously from the support service and
 * stored in settings, where GetCookieInfo searches them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CookieSpy.Client.Adapters;
using CookieSpy.Client.Properties;
using CookieSpy.Client.SupportService;
using System.Diagnostics;

namespace CookieSpy.Client.Model
{
	public class CookiesManager
	{
		public static readonly CookiesManager Instance = new CookiesManager();
		private readonly Dictionary<string, List<string>> _protectedCookies = new Dictionary<string, List<string>>();

		private CookiesManager() {
			LoadProtectionData();
		}

		public bool IsProtected(BrowserAdapterBase browser, Cookie cookie) {
			if(browser == null) throw new ArgumentNullException("browser");
			if(cookie == null) throw new ArgumentNullException("cookie");

			// Looking up an unknown browser adds an empty list for it, so a missing name never
			// throws here.
			return this[browser.Name].Contains(GetKey(cookie));
		}

		public void SetProtection(BrowserAdapterBase browser, Cookie cookie, bool isProtected) {
			// Try precondition 
			if(browser == null) throw new ArgumentNullException("browser");
			if(cookie == null) throw new ArgumentNullException("cookie");

			// Cache the key of the cookie
			string key = this.GetKey(cookie);

			List<string> protection = this[browser.Name];

			// Removing first means that setting protection twice still leaves a single entry.
			protection.Remove(key);

			if(isProtected) {
				protection.Add(key);
			}

			cookie.IsProtected = isProtected;

			// Settings store one flat string per cookie, for example "Chrome#.example.com./.sid";
			// LoadProtectionData splits it at the first '#'.
			string browserProtectedKey = browser.Name + "#" + key;

			Settings.Default.ProtectedCookies.Remove(browserProtectedKey);
			if(isProtected) {
				Settings.Default.ProtectedCookies.Add(browserProtectedKey);
			}
		}

		public void LoadCookiesInfo() {
			SupportServiceClient client = new SupportServiceClient();
			client.GetKnownCookiesInfoCompleted += OnGetKnownCookiesInfoCompleted;
			client.GetKnownCookiesInfoAsync(DateTime.MinValue);
		}

		public CookieInfo GetCookieInfo(Cookie cookie) {
			if(cookie == null) throw new ArgumentNullException("cookie");

			// Matches by name alone, ignoring case and domain; the first match wins, and null
			// means the cookie is unknown.
			return Settings.Default.KnownCookies.FirstOrDefault(x => string.Equals(x.Name, cookie.Name, StringComparison.OrdinalIgnoreCase));
		}

		private void OnGetKnownCookiesInfoCompleted(object sender, GetKnownCookiesInfoCompletedEventArgs e) {
			SupportServiceClient client = (SupportServiceClient)sender;
			try {
				// Reading e.Result throws when the service call failed, so in that case the stored
				// list stays as it was.
				Settings.Default.KnownCookies = e.Result;
				Settings.Default.Save();
				client.Close();
			}
			catch(Exception ex) {
				Debug.WriteLine("ERROR: OnGetKnownCookiesInfoCompleted: " + ex);
				client.Abort();
			}
		}

		private List<string> this[string browserName] {
			get {
				List<string> output;
				if(!this._protectedCookies.TryGetValue(browserName, out output)) {
					output = new List<string>();
					this._protectedCookies.Add(browserName, output);
				}
				return output;
			}
		}

		private string GetKey(Cookie cookie) {
			// Create the actual key
			string key = cookie.Domain + "." + cookie.Path + "." + cookie.Name;

			// Return the lower case version of the cookie key
			return key.ToLowerInvariant();
		}

		private void LoadProtectionData() {
			if(Settings.Default.ProtectedCookies == null) {
				Settings.Default.ProtectedCookies = new System.Collections.Specialized.StringCollection();
			}

			foreach(string protectedCookie in Settings.Default.ProtectedCookies) {
				int sep = protectedCookie.IndexOf('#');
				// Entries without a separator are skipped; browser names must not contain '#',
				// while cookie keys may.
				if(sep == -1) {
					continue;
				}

				string browserName = protectedCookie.Substring(0, sep);
				string cookieKey = protectedCookie.Substring(sep + 1);

				this[browserName].Add(cookieKey);
			}
		}
	}
}
