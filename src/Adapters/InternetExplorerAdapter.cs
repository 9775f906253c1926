/*
 * Internet Explorer's cookie folder: one .txt file per site, each a run of 9-line records (name,
 * value, host/path, flags, expiry and creation as FILETIME low and high lines, then "*").
 * Deleting removes a cookie's 9 lines, and the file once no record is left. Updating is not
 * supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Common.Helpers;
using CookieSpy.Client.Model;
using CookieSpy.Client.Properties;
using CookieSpy.Client.ViewModels;

namespace CookieSpy.Client.Adapters
{
	public class InternetExplorerAdapter : BrowserAdapterBase
	{
		const int RecordLength = 9;
		const uint SecureFlag = 0x1;
		const uint HttpOnlyFlag = 0x2000;

		readonly string cookiesFolder;

		public InternetExplorerAdapter()
			: this(BrowserUtils.GetInternetExplorerCookiesPath())
		{
		}

		public InternetExplorerAdapter(string cookiesFolder)
			: base("Internet Explorer", "iexplore")
		{
			this.cookiesFolder = cookiesFolder;
		}

		public override bool IsInstalled
		{
			get { return Directory.Exists(cookiesFolder); }
		}

		public override CookieCollection GetCookies()
		{
			var cookies = new CookieCollection();
			try
			{
				foreach (string file in Directory.GetFiles(cookiesFolder, "*.txt"))
				{
					string[] lines = File.ReadAllLines(file);
					for (int start = 0; start + RecordLength <= lines.Length; start += RecordLength)
					{
						Cookie cookie = ReadCookie(lines, start);
						if (cookie != null) cookies.Add(cookie);
					}
				}
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is FormatException)
			{
				throw new BrowserAdapterException(string.Format(Resources.CookiesReadError, cookiesFolder), ex);
			}
			return cookies;
		}

		static Cookie ReadCookie(string[] lines, int start)
		{
			string domain, path;
			SplitHostPath(lines[start + 2], out domain, out path);
			uint flags = ParseUInt(lines[start + 3]);
			long expiry = (long)((ulong)ParseUInt(lines[start + 5]) << 32 | ParseUInt(lines[start + 4]));

			return CreateCookieSafe(domain, path, lines[start], lines[start + 1],
				expires: DateTime.FromFileTime(expiry),
				secure: (flags & SecureFlag) != 0,
				httpOnly: (flags & HttpOnlyFlag) != 0);
		}

		static uint ParseUInt(string line)
		{
			return uint.Parse(line.Trim(), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The domain is the text before the first '/', the path the rest from that '/'.
		/// </summary>
		static void SplitHostPath(string hostPath, out string domain, out string path)
		{
			int slash = hostPath.IndexOf('/');
			domain = slash < 0 ? hostPath : hostPath.Substring(0, slash);
			path = slash < 0 ? "/" : hostPath.Substring(slash);
		}

		public override bool UpdateCookies(CookieViewModel oldCookie, CookieViewModel newCookie)
		{
			throw new InvalidOperationException("Updating cookies for Internet Explorer is not supported.");
		}

		protected override bool DeleteCookiesCore(Cookie[] cookies)
		{
			foreach (string file in Directory.GetFiles(cookiesFolder, "*.txt"))
			{
				string[] lines = File.ReadAllLines(file);
				var kept = new List<string>();
				for (int start = 0; start < lines.Length; start += RecordLength)
				{
					if (!cookies.Any(cookie => IsRecordOf(lines, start, cookie)))
					{
						kept.AddRange(lines.Skip(start).Take(RecordLength));
					}
				}

				if (kept.Count == lines.Length) continue;
				if (kept.Count == 0) File.Delete(file);
				else File.WriteAllText(file, string.Join("\n", kept) + "\n");
			}
			return true;
		}

		static bool IsRecordOf(string[] lines, int start, Cookie cookie)
		{
			if (start + RecordLength > lines.Length) return false;

			string domain, path;
			SplitHostPath(lines[start + 2], out domain, out path);
			return cookie.Domain == domain && cookie.Path == path && cookie.Name == lines[start];
		}
	}
}
