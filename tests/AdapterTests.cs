using System;
using System.IO;
using System.Linq;
using System.Text;
using CookieSpy.Client.Adapters;
using CookieSpy.Client.Model;
using CookieSpy.Client.Properties;
using CookieSpy.Client.ViewModels;
using Microsoft.Data.Sqlite;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CookieSpy.Client.Tests
{
	public class AdapterTests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		static readonly DateTime Expiry = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);

		public AdapterTests()
		{
			Directory.CreateDirectory(folder);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
			Directory.Delete(folder, true);
		}

		string WriteStore(string relativePath, string schema, string insert, long expiry)
		{
			string path = Path.Combine(folder, relativePath);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			SQLitePCL.raw.SetProvider(new SQLitePCL.SQLite3Provider_e_sqlite3());
			using (var connection = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
			{
				connection.Open();
				var command = connection.CreateCommand();
				command.CommandText = schema + ";" +
					insert + " VALUES ('.example.com', '/', 'sid', 'abc', $expiry, 1, 0);" +
					insert + " VALUES ('www.example.com', '/app', 'lang', 'en', $expiry, 0, 1)";
				command.Parameters.AddWithValue("$expiry", expiry);
				command.ExecuteNonQuery();
			}
			return path;
		}

		string WriteFirefoxStore(string relativePath)
		{
			return WriteStore(relativePath,
				"CREATE TABLE moz_cookies (id INTEGER PRIMARY KEY, name TEXT, value TEXT, host TEXT, path TEXT, expiry INTEGER, isSecure INTEGER, isHttpOnly INTEGER)",
				"INSERT INTO moz_cookies (host, path, name, value, expiry, isSecure, isHttpOnly)",
				(long)(Expiry - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
		}

		string WriteChromiumStore(string relativePath)
		{
			return WriteStore(relativePath,
				"CREATE TABLE cookies (creation_utc INTEGER PRIMARY KEY, host_key TEXT, name TEXT, value TEXT, path TEXT, expires_utc INTEGER, secure INTEGER, httponly INTEGER, last_access_utc INTEGER)",
				"INSERT INTO cookies (host_key, path, name, value, expires_utc, secure, httponly)",
				(Expiry - new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks / 10);
		}

		static void AssertReadsBack(BrowserAdapterBase adapter, bool hasFlags = true)
		{
			Assert.True(adapter.IsInstalled);
			Cookie[] cookies = adapter.GetCookies().OrderBy(x => x.Name).ToArray();

			Assert.Equal(new[] { "www.example.com /app lang en", ".example.com / sid abc" },
				cookies.Select(x => x.Domain + " " + x.Path + " " + x.Name + " " + x.Value));
			Assert.All(cookies, x => Assert.Equal(Expiry, x.Expires.Value.ToUniversalTime()));
			if (hasFlags)
			{
				Assert.Equal(new[] { false, true }, cookies.Select(x => x.Secure));
				Assert.Equal(new[] { true, false }, cookies.Select(x => x.HttpOnly));
			}
		}

		static void AssertDeletesAndUpdates(BrowserAdapterBase adapter)
		{
			Assert.True(adapter.DeleteCookies(new[] { new Cookie("lang", "", "/app", "www.example.com") }));
			Assert.Equal(new[] { "sid" }, adapter.GetCookies().Select(x => x.Name));

			var oldCookie = new CookieViewModel { Host = ".example.com", Path = "/", Name = "sid" };
			var newCookie = new CookieViewModel { Host = ".example.com", Path = "/", Name = "sid", Value = "changed", Expires = Expiry, HttpOnly = true };
			Assert.True(adapter.IsUpdateSupported);
			Assert.True(adapter.UpdateCookies(oldCookie, newCookie));

			Cookie updated = adapter.GetCookies().Single();
			Assert.Equal("changed", updated.Value);
			Assert.True(updated.HttpOnly && !updated.Secure);
		}

		[Fact]
		public void FirefoxStoreOfTheDefaultProfileReadsDeletesAndUpdates()
		{
			string firefox = Path.Combine(folder, "Mozilla", "Firefox");
			Directory.CreateDirectory(firefox);
			var adapter = new FirefoxAdapter();
			Assert.False(adapter.IsInstalled);

			File.WriteAllText(Path.Combine(firefox, "profiles.ini"),
				"[General]\nStartWithLastProfile=1\n\n[Profile0]\nName=old\nIsRelative=1\nPath=Profiles/old\n\n" +
				"[Profile1]\nName=main\nIsRelative=1\nPath=Profiles/main\nDefault=1\n");
			WriteFirefoxStore(Path.Combine("Mozilla", "Firefox", "Profiles", "main", "cookies.sqlite"));

			AssertReadsBack(adapter);
			AssertDeletesAndUpdates(adapter);
		}

		[Fact]
		public void ChromiumStoreReadsDeletesAndUpdates()
		{
			var adapter = new ChromiumBaseAdapter("chrome", "Chrome", WriteChromiumStore("Cookies"));

			AssertReadsBack(adapter);
			AssertDeletesAndUpdates(adapter);
		}

		[Fact]
		public void PortableMaxthonReadsItsGuestStore()
		{
			AssertReadsBack(new PortableMaxton3Adapter(WriteChromiumStore(Path.Combine("guest", "Cookie.dat"))));
		}

		[Fact]
		public void StoreThatIsNoDatabaseGivesTheLoadMessage()
		{
			string path = Path.Combine(folder, "Cookies");
			File.WriteAllText(path, "this is not a database, only text that is long enough to be read");

			var error = Assert.Throws<BrowserAdapterException>(() => new ChromiumBaseAdapter("chrome", "Chrome", path).GetCookies());

			Assert.StartsWith(Resources.SqLiteAdapterBase_CantLoadCookies.Replace("{0}", ""), error.Message);
		}

		string SafariFolder()
		{
			string safari = Path.Combine(folder, "Apple Computer", "Safari", "Cookies");
			Directory.CreateDirectory(safari);
			return safari;
		}

		const string Plist =
			"<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<array>\n" +
			"\t<dict>\n\t\t<key>Domain</key>\n\t\t<string>www.example.com</string>\n\t\t<key>Expires</key>\n\t\t<date>2030-01-02T03:04:05Z</date>\n" +
			"\t\t<key>Name</key>\n\t\t<string>lang</string>\n\t\t<key>Path</key>\n\t\t<string>/app</string>\n\t\t<key>Value</key>\n\t\t<string>en</string>\n\t</dict>\n" +
			"\t<dict>\n\t\t<key>Domain</key>\n\t\t<string>.example.com</string>\n\t\t<key>Expires</key>\n\t\t<date>2030-01-02T03:04:05Z</date>\n" +
			"\t\t<key>Name</key>\n\t\t<string>sid</string>\n\t\t<key>Path</key>\n\t\t<string>/</string>\n\t\t<key>Value</key>\n\t\t<string>abc</string>\n\t</dict>\n" +
			"</array>\n</plist>\n";

		[Fact]
		public void SafariXmlStoreReadsAndDeletesOnlyWhatIsThere()
		{
			string path = Path.Combine(SafariFolder(), "Cookies.plist");
			File.WriteAllText(path, Plist);

			AssertReadsBack(new SafariAdapter(), hasFlags: false);

			Assert.False(new SafariXmlAdapter().DeleteCookies(new[] { new Cookie("none", "", "/", ".example.com") }));
			Assert.Equal(Plist, File.ReadAllText(path));

			Assert.True(new SafariAdapter().DeleteCookies(new[] { new Cookie("lang", "", "/app", "www.example.com") }));
			Assert.Equal(new[] { "sid" }, new SafariAdapter().GetCookies().Select(x => x.Name));
		}

		static byte[] BinaryCookie(string domain, string name, string path, string value, int flags)
		{
			var strings = new MemoryStream();
			var offsets = new int[4];
			string[] texts = { domain, name, path, value };
			for (int i = 0; i < 4; i++)
			{
				offsets[i] = 56 + (int)strings.Length;
				byte[] text = Encoding.UTF8.GetBytes(texts[i] + "\0");
				strings.Write(text, 0, text.Length);
			}

			var cookie = new MemoryStream();
			var writer = new BinaryWriter(cookie);
			writer.Write(56 + (int)strings.Length);
			writer.Write(0);
			writer.Write(flags);
			writer.Write(0);
			foreach (int offset in offsets) writer.Write(offset);
			writer.Write(0L);
			writer.Write((Expiry - new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
			writer.Write(0.0);
			writer.Write(strings.ToArray());
			return cookie.ToArray();
		}

		[Fact]
		public void SafariBinaryStoreReadsButNeitherDeletesNorTakesAnotherFormat()
		{
			byte[][] cookies = { BinaryCookie(".example.com", "sid", "/", "abc", 1), BinaryCookie("www.example.com", "lang", "/app", "en", 4) };
			var page = new MemoryStream();
			var writer = new BinaryWriter(page);
			writer.Write(new byte[] { 0, 0, 1, 0 });
			writer.Write(2);
			writer.Write(20);
			writer.Write(20 + cookies[0].Length);
			writer.Write(0);
			foreach (byte[] cookie in cookies) writer.Write(cookie);

			var file = new MemoryStream();
			file.Write(Encoding.ASCII.GetBytes("cook"), 0, 4);
			file.Write(new byte[] { 0, 0, 0, 1 }, 0, 4);
			file.Write(new byte[] { 0, 0, (byte)(page.Length >> 8), (byte)page.Length }, 0, 4);
			page.WriteTo(file);
			file.Write(new byte[8], 0, 8);
			string path = Path.Combine(SafariFolder(), "Cookies.binarycookies");
			File.WriteAllBytes(path, file.ToArray());

			AssertReadsBack(new SafariAdapter());

			var deleteError = Assert.Throws<BrowserAdapterException>(() => new SafariAdapter().DeleteCookies(new[] { new Cookie() }));
			Assert.Equal(Resources.DeleteingCookiesNotImpl, deleteError.Message);

			File.WriteAllText(path, "bplist00 and more");
			var readError = Assert.Throws<BrowserAdapterException>(() => new SafariAdapter().GetCookies());
			Assert.Equal(string.Format(Resources.CookiesReadError, path), readError.Message);
		}
	}
}
