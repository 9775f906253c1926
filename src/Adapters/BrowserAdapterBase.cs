/*
 * Base of every adapter: one browser's cookie store, read, deleted from and, where the store
 * allows it, updated. Name keys the protected cookies in CookiesManager; the process name tells
 * whether the browser is running while its store is changed.
 */
using System;
using System.Diagnostics;
using CookieSpy.Client.Model;
using CookieSpy.Client.ViewModels;

namespace CookieSpy.Client.Adapters
{
	public abstract class BrowserAdapterBase
	{
		readonly string processName;

		protected BrowserAdapterBase(string name, string processName)
		{
			Name = name;
			this.processName = processName;
		}

		public string Name { get; private set; }

		public abstract bool IsInstalled { get; }

		/// <summary>
		/// False unless the store can write a changed cookie back.
		/// </summary>
		public virtual bool IsUpdateSupported { get { return false; } }

		public abstract CookieCollection GetCookies();

		public abstract bool UpdateCookies(CookieViewModel oldCookie, CookieViewModel newCookie);

		public bool DeleteCookies(Cookie[] cookies)
		{
			if (cookies == null) throw new ArgumentNullException("cookies");
			return DeleteCookiesCore(cookies);
		}

		protected abstract bool DeleteCookiesCore(Cookie[] cookies);

		public bool HasRunningBrowser()
		{
			if (string.IsNullOrEmpty(processName)) return false;

			Process[] processes = Process.GetProcessesByName(processName);
			foreach (Process process in processes) process.Dispose();
			return processes.Length > 0;
		}

		/// <summary>
		/// Null for what can't be a cookie: one without a domain or a name.
		/// </summary>
		protected static Cookie CreateCookieSafe(string domain, string path, string name, string value,
			DateTime? expires = null, bool secure = false, bool httpOnly = false)
		{
			if (string.IsNullOrEmpty(domain) || name == null) return null;

			return new Cookie(name, value ?? string.Empty, string.IsNullOrEmpty(path) ? "/" : path, domain)
			{
				Expires = expires,
				Secure = secure,
				HttpOnly = httpOnly
			};
		}
	}
}
