/*
 * Finds portable browsers (the PortableApps.com layout) in a folder the user picked or in its
 * direct subfolders, and makes a tab for each cookie store found.
 */
namespace CookieSpy.Client.ViewModels {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using CookieSpy.Client.Adapters;

    public class PortableBrowserLocator {
        private readonly string folder;

        public PortableBrowserLocator(string folder) {
            if(folder == null) throw new ArgumentNullException("folder");
            this.folder = folder;
        }

        public BrowserViewModel[] LocateBrowsers() {
            var browsers = new List<BrowserViewModel>();
            var baseFolders = new[] { this.folder }.Concat(Directory.GetDirectories(this.folder));

            foreach(var baseFolder in baseFolders) {
                this.Add(browsers, baseFolder, "Portable Mozilla Firefox", path => new FirefoxAdapter("firefox", "Portable Mozilla Firefox", path),
                    "FirefoxPortable", "Data", "profile", "cookies.sqlite");
                this.Add(browsers, baseFolder, "Portable Opera", path => new OperaAdapter("opera", "Portable Opera", path),
                    "OperaPortable", "Data", "profile", "cookies4.dat");
                this.Add(browsers, baseFolder, "Portable Pale Moon", path => new FirefoxAdapter("palemoon", "Portable Pale Moon", path),
                    "PaleMoonPortable", "Data", "profile", "cookies.sqlite");
                this.Add(browsers, baseFolder, "Portable Google Chrome", path => new ChromiumBaseAdapter("chrome", "Portable Google Chrome", path),
                    "GoogleChromePortable", "Data", "profile", "Default", "Cookies");
                this.Add(browsers, baseFolder, "Portable Comodo Dragon", path => new ChromiumBaseAdapter("dragon", "Portable Comodo Dragon", path),
                    "ComodoDragonPortable", "Data", "profile", "Default", "Cookies");
                this.Add(browsers, baseFolder, "Portable Maxthon3 (Guest account)", path => new PortableMaxton3Adapter(path),
                    "Maxthon3Portable", "Users", "guest", "Cookie", "Cookie.dat");
            }

            return browsers.ToArray();
        }

        private void Add(List<BrowserViewModel> browsers, string baseFolder, string name, Func<string, BrowserAdapterBase> createAdapter, params string[] relativePath) {
            var path = Path.Combine(new[] { baseFolder }.Concat(relativePath).ToArray());
            if(File.Exists(path)) {
                browsers.Add(new BrowserViewModel(createAdapter(path)) { Name = name, IsPortable = true, CookiesPath = path });
            }
        }
    }
}
