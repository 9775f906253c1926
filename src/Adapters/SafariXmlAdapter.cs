/*
 * Reads and deletes Safari cookies stored in a property-list XML file. Every dict element is
 * treated as one cookie, and GetValueOf finds each field as the element that follows a key element
 * with that text. Deletion removes the matching dict elements in memory and rewrites the file only
 * if every requested cookie was found, reformatting the output toward Safari's tab-indented
 * layout. Updating is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using CookieSpy.Client.ViewModels;
using CookieSpy.Client.Model;
using Common.Helpers;
using System.IO;
using System.Xml;
using System.Globalization;
using CookieSpy.Client.Properties;

namespace CookieSpy.Client.Adapters
{
	class SafariXmlAdapter : BrowserAdapterBase
	{
		public SafariXmlAdapter()
			: base(null, null)
		{ }

		public override CookieCollection GetCookies()
		{
			string cookiesFilePath = BrowserUtils.GetSafariXmlCookiesPath();

			if (!File.Exists(cookiesFilePath))
			{ 
				throw new BrowserAdapterException(string.Format(Resources.CookiesReadError, cookiesFilePath));
			}

			XDocument document = XDocument.Load(cookiesFilePath);

			IEnumerable<XElement> cookieElements = document.Descendants("dict");

			var cookies = new CookieCollection();

			foreach (XElement cookieElement in cookieElements)
			{
				// An unparsable date falls back to the current time through TryParseDate instead of
				// failing the cookie.
				var expiresAsString = GetValueOf("Expires", cookieElement);

				var cookie = CreateCookieSafe(
					GetValueOf("Domain", cookieElement),
					GetValueOf("Path", cookieElement),
					GetValueOf("Name", cookieElement),
					GetValueOf("Value", cookieElement),
					expires: TryParseDate(expiresAsString));

				// Cookies that CreateCookieSafe can't build come back null and are left out.
				if (cookie != null)
				{ cookies.Add(cookie); }
			}

			return cookies;
		}


		public override bool IsInstalled
		{
			get
			{
				return File.Exists(BrowserUtils.GetSafariXmlCookiesPath());
			}
		}

		public override bool UpdateCookies(CookieViewModel oldCookie, CookieViewModel newCookie)
		{
			throw new InvalidOperationException("Updating cookies for your version of Safari is not implemented yet.");
		}

		protected override bool DeleteCookiesCore(Cookie[] cookies)
		{
			string cookiesFilePath = BrowserUtils.GetSafariXmlCookiesPath();

			XDocument document = XDocument.Load(cookiesFilePath);

			IEnumerable<XElement> cookieElements = document.Descendants("dict");

			foreach (Cookie cookie in cookies)
			{
				XElement element = null;
				// cookieElements is a lazy query, so each pass re-reads the live document, and
				// elements removed for earlier cookies no longer appear.
				foreach (XElement cookieElement in cookieElements)
				{
					string domain = GetValueOf("Domain", cookieElement);
					string path = GetValueOf("Path", cookieElement);
					string name = GetValueOf("Name", cookieElement);

					// The comparison is exact and case-sensitive, unlike the lowercase keys in
					// CookiesManager.
					if (cookie.Domain == domain &&
						cookie.Path == path &&
						cookie.Name == name)
					{
						element = cookieElement;
						break;
					}
				}

				// Returning here skips Save, so removals already made in memory are discarded and
				// the file stays untouched.
				if (element == null) return false;
				element.Remove();
			}

			Save(document, cookiesFilePath);

			return true;
		}

		private static void Save(XDocument document, string cookiesFilePath)
		{
			var xmlSettings = new XmlWriterSettings();
			xmlSettings.Indent = true;
			
			try {
				if(document.Declaration != null) { 
					// A null or unknown encoding name raises an ArgumentException
					// (ArgumentNullException derives from it), which leaves the writer's default
					// UTF-8.
					xmlSettings.Encoding = Encoding.GetEncoding(document.Declaration.Encoding); 
				}
			}
			catch(ArgumentException) { 
				/* those are just aesthetics issues, no need to notify user
				 * unless we have increased amount of errors on this step
				 * then we should think of constructing the document manually
				 */
			}

			var memory = new MemoryStream();
			using(XmlWriter writer = XmlWriter.Create(memory, xmlSettings)) {
				document.Save(writer);
			}

			memory.Position = 0;
			var reader = new StreamReader(memory);
			var text = new StringBuilder(reader.ReadToEnd());

			// default formatting is a lot better now we just need to fix some stuff
			// Replace the space indentation by TABs (Safari format)
			text.Replace("      <", "\t\t<");
			// The six-space run is replaced first so the shorter patterns can't consume part of
			// it: six spaces become two tabs, four become one tab, and two are dropped.
			text.Replace("    <", "\t<");
			text.Replace("  <", "<");

			// Update XML spaces for dtd=
			text.Replace("dtd\"[]>", "dtd\">");

			// The text is written with the same encoding that was chosen for the writer.
			File.WriteAllText(cookiesFilePath, text.ToString(), xmlSettings.Encoding);
		}

		private static string GetValueOf(string key, XElement parent)
		{
			// First throws if the key is missing, and the cast or Value fails if no element
			// follows the key, so one malformed dict aborts the whole read or delete.
			var desiredKey = parent.Elements().First(x => x.Value == key);

			var desiredValue = (XElement)desiredKey.NextNode;

			return desiredValue.Value;
		}

		private DateTime TryParseDate(string value)
		{
			DateTime expected;
			// Parsing uses the invariant culture, so the result does not depend on the user's
			// regional settings.
			if(DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out expected)) {
				return expected;
			}
			
			// better to have a missing date than none
			return DateTime.Now;
		}
	}
}
