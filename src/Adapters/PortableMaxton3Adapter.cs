namespace CookieSpy.Client.Adapters {
    using System.IO;

    /// <summary>
    /// Used in Portable Version.
    /// </summary>
    public class PortableMaxton3Adapter : Maxton3Adapter {
        private readonly string cookiesPath;

        public PortableMaxton3Adapter(string cookiesPath) {
            if (!File.Exists(cookiesPath)) throw new System.ArgumentException("Invalid Maxthon 3 cookies file path " + cookiesPath + ".");
            this.cookiesPath = cookiesPath;
        }

        protected override string GetGuestCookieFilePath() {
            return cookiesPath;
        }
    }
}
