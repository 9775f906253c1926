/*
 * The main window's view model: the browsers the client reads at their standard places, the tabs
 * shown (the installed ones, then the placeholder that adds more), the search that filters every
 * tab, and the commands of the toolbar and settings menu.
 */
namespace CookieSpy.Client.ViewModels {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.IO;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Common.Foundation;
    using Common.Helpers;
    using CookieSpy.Client.Adapters;
    using CookieSpy.Client.Model;
    using CookieSpy.Client.Properties;
    using CookieSpy.Client.Services;
    using CookieSpy.Client.SupportService;

    public class MainViewModel : ObservableObject {
        private int selectedBrowserIndex;

        public MainViewModel() {
            this.Search = new SearchViewModel();
            this.Search.PropertyChanged += this.OnSearchPropertyChanged;

            this.StandaloneBrowsers = new List<BrowserViewModel> {
                CreateBrowser(new FirefoxAdapter(), GetPathSafe(BrowserUtils.GetFirefoxCookiesPath)),
                CreateBrowser(new ChromiumBaseAdapter("chrome", "Google Chrome", BrowserUtils.GetChromeCookiesPath()), BrowserUtils.GetChromeCookiesPath()),
                CreateBrowser(new ChromiumAdapter(), BrowserUtils.GetChromiumCookiesPath()),
                CreateBrowser(new SafariAdapter(), File.Exists(BrowserUtils.GetSafariBinaryCookiesPath()) ? BrowserUtils.GetSafariBinaryCookiesPath() : BrowserUtils.GetSafariXmlCookiesPath()),
                CreateBrowser(new OperaAdapter(), BrowserUtils.GetOperaCookiesPath()),
                CreateBrowser(new Maxton3Adapter(), BrowserUtils.GetMaxthon3GuestCookiesPath()),
                CreateBrowser(new InternetExplorerAdapter(), BrowserUtils.GetInternetExplorerCookiesPathSafe()),
            };

            this.Browsers = new ObservableCollection<BrowserViewModel>();
            this.Browsers.CollectionChanged += this.OnBrowsersChanged;
            foreach(var browser in this.StandaloneBrowsers.Where(x => x.IsInstalled)) {
                this.Browsers.Add(browser);
            }

            this.FindCommand = new RelayCommand(() => this.Search.Visible = true);
            this.RefreshAllCommand = new RelayCommand(this.RefreshAll);
            this.SendFeedbackCommand = new RelayCommand(this.SendFeedback);
            this.AboutCommand = new RelayCommand(this.ShowAbout);
            this.StatisticsCommand = new RelayCommand(this.ShowStatistics);
            this.ExitCommand = new RelayCommand(() => Application.Current.Shutdown());

            // Last, since it reads Browsers and SendFeedbackCommand.
            this.Browsers.Add(new AddNewBrowserViewModel(this));
            this.SelectedBrowserIndex = 0;
        }

        public IList<BrowserViewModel> StandaloneBrowsers { get; private set; }

        public ObservableCollection<BrowserViewModel> Browsers { get; private set; }

        public SearchViewModel Search { get; private set; }

        public int SelectedBrowserIndex {
            get { return this.selectedBrowserIndex; }
            set {
                this.selectedBrowserIndex = value;
                this.RaisePropertyChanged("SelectedBrowserIndex");
                this.Search.Browser = value >= 0 && value < this.Browsers.Count ? this.Browsers[value] : null;
            }
        }

        public ICommand FindCommand { get; private set; }

        public ICommand RefreshAllCommand { get; private set; }

        public ICommand SendFeedbackCommand { get; private set; }

        public ICommand AboutCommand { get; private set; }

        public ICommand StatisticsCommand { get; private set; }

        public ICommand ExitCommand { get; private set; }

        public void LoadCookies() {
            foreach(var browser in this.Browsers.Where(x => !x.IsNewItemPlaceholder)) {
                browser.StartLoadingCookies();
            }
            CookiesManager.Instance.LoadCookiesInfo();
        }

        private static BrowserViewModel CreateBrowser(BrowserAdapterBase adapter, string cookiesPath) {
            return new BrowserViewModel(adapter) { Name = adapter.Name, CookiesPath = cookiesPath };
        }

        private static string GetPathSafe(Func<string> getPath) {
            try {
                return getPath();
            }
            catch(Exception) {
                return null;
            }
        }

        private void OnBrowsersChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if(e.NewItems == null) return;

            // Every tab, standalone or portable, closes through the same commands and follows the
            // search.
            foreach(BrowserViewModel browser in e.NewItems) {
                if(browser.IsNewItemPlaceholder) continue;

                browser.Query = this.Search.Query;
                if(browser.CloseViewCommand != null) continue;

                var tab = browser;
                tab.CloseViewCommand = new RelayCommand(() => this.Browsers.Remove(tab));
                tab.CloseOtherTabsCommand = new RelayCommand(() => {
                    foreach(var other in this.Browsers.Where(x => x != tab && !x.IsNewItemPlaceholder).ToList()) {
                        this.Browsers.Remove(other);
                    }
                });
            }
        }

        private void OnSearchPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(e.PropertyName == "Query") {
                foreach(var browser in this.Browsers) {
                    browser.Query = this.Search.Query;
                }
            }
        }

        private void RefreshAll() {
            foreach(var browser in this.Browsers.Where(x => !x.IsNewItemPlaceholder)) {
                browser.RefreshCookiesCommand.Execute(null);
            }
        }

        private void SendFeedback() {
            var feedback = new FeedbackViewModel();
            if(DialogService.ShowModalViewModel(Resources.MainViewModel_SendFeedback, feedback) == true) {
                var info = new FeedbackInfo {
                    Message = feedback.Message,
                    UserName = feedback.UserName,
                    UserEmail = feedback.UserEmail,
                    ShouldContact = feedback.ShouldContact
                };
                ApplicationService.SendFeedback(info, error => {
                    if(error != null) {
                        DialogService.ShowMessage(Resources.MainViewModel_UnableSendFeedback);
                    }
                });
            }
        }

        private void ShowAbout() {
            DialogService.ShowModalViewModel(Resources.MainViewModel_AboutCookieSpy, new AboutViewModel(), true);
        }

        private void ShowStatistics() {
            var cookies = this.Browsers.Where(x => !x.IsNewItemPlaceholder).SelectMany(x => x.CookiesInternal);
            DialogService.ShowModalViewModel(Resources.MainWindow_Statistics, new StatisticsViewModel(cookies));
        }
    }
}
