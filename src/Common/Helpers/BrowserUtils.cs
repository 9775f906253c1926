/*
 * Where each browser keeps its cookies on this machine, Internet Explorer's version, and opening
 * a URL or folder with the system's handler. Every path is built from the user's special folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CookieSpy.Client.Properties;
using CookieSpy.Client.Services;
using Microsoft.Win32;

namespace Common.Helpers
{
	public static class BrowserUtils
	{
		static string AppData(params string[] parts)
		{
			return Path.Combine(new[] { Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) }.Concat(parts).ToArray());
		}

		static string LocalAppData(params string[] parts)
		{
			return Path.Combine(new[] { Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) }.Concat(parts).ToArray());
		}

		public static string GetChromeCookiesPath()
		{
			return LocalAppData("Google", "Chrome", "User Data", "Default", "Cookies");
		}

		public static string GetChromiumCookiesPath()
		{
			return LocalAppData("Chromium", "User Data", "Default", "Cookies");
		}

		/// <summary>
		/// The cookies.sqlite of the default profile that profiles.ini lists; throws when there is
		/// no profile.
		/// </summary>
		public static string GetFirefoxCookiesPath()
		{
			string firefoxFolder = AppData("Mozilla", "Firefox");
			string[] lines = File.ReadAllLines(Path.Combine(firefoxFolder, "profiles.ini"));

			string chosenPath = null;
			bool chosenRelative = false;
			string path = null;
			bool isRelative = false;
			bool isDefault = false;
			bool inProfile = false;

			foreach (string rawLine in lines.Concat(new[] { "[" }))
			{
				string line = rawLine.Trim();
				if (line.StartsWith("[", StringComparison.Ordinal))
				{
					// The profile marked Default=1 wins; without one, the first profile.
					if (inProfile && path != null && (chosenPath == null || isDefault))
					{
						chosenPath = path;
						chosenRelative = isRelative;
					}
					inProfile = line.StartsWith("[Profile", StringComparison.OrdinalIgnoreCase);
					path = null;
					isRelative = false;
					isDefault = false;
					continue;
				}

				int sep = line.IndexOf('=');
				if (!inProfile || sep < 0) continue;

				string key = line.Substring(0, sep).Trim();
				string value = line.Substring(sep + 1).Trim();
				if (key == "Path") path = value;
				else if (key == "IsRelative") isRelative = value == "1";
				else if (key == "Default") isDefault = value == "1";
			}

			if (chosenPath == null) throw new InvalidOperationException("No Firefox profile is listed in profiles.ini.");

			string profileFolder = chosenPath.Replace('/', Path.DirectorySeparatorChar);
			if (chosenRelative) profileFolder = Path.Combine(firefoxFolder, profileFolder);
			return Path.Combine(profileFolder, "cookies.sqlite");
		}

		public static string GetOperaCookiesPath()
		{
			return AppData("Opera", "Opera", "cookies4.dat");
		}

		public static string GetSafariXmlCookiesPath()
		{
			return AppData("Apple Computer", "Safari", "Cookies", "Cookies.plist");
		}

		public static string GetSafariBinaryCookiesPath()
		{
			return AppData("Apple Computer", "Safari", "Cookies", "Cookies.binarycookies");
		}

		/// <summary>
		/// The guest account of Maxthon 3, the one account the client reads.
		/// </summary>
		public static string GetMaxthon3GuestCookiesPath()
		{
			return AppData("Maxthon3", "Users", "guest", "Cookie", "Cookie.dat");
		}

		public static string GetInternetExplorerCookiesPath()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.Cookies);
		}

		/// <summary>
		/// As GetInternetExplorerCookiesPath, but the text of a failure instead of throwing.
		/// </summary>
		public static string GetInternetExplorerCookiesPathSafe()
		{
			try
			{
				return GetInternetExplorerCookiesPath();
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
		}

		/// <summary>
		/// svcVersion, else Version, under HKLM\SOFTWARE\Microsoft\Internet Explorer; empty when
		/// neither is there.
		/// </summary>
		public static string GetInternetExplorerVersion()
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer"))
				{
					if (key == null) return string.Empty;
					object version = key.GetValue("svcVersion") ?? key.GetValue("Version");
					return version == null ? string.Empty : version.ToString();
				}
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		public static void OpenUrl(string url)
		{
			try
			{
				Process.Start(url);
			}
			catch (Exception ex)
			{
				DialogService.ShowMessage(string.Format(Resources.CanotOpenURL, url, ex.Message));
			}
		}
	}
}
