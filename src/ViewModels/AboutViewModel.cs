namespace CookieSpy.Client.ViewModels {
    using Common.Foundation;
    using CookieSpy.Client.Helpers;
    using CookieSpy.Client.Properties;

    /// <summary>
    /// The About dialog: the client's version and its copyright notice.
    /// </summary>
    public class AboutViewModel : ObservableObject {
        public string Version {
            get { return string.Format(Resources.AboutView_VersionFmt, AppUtils.Version); }
        }

        public string Copyright {
            get { return Resources.AboutView_Copyright; }
        }
    }
}
