/*
 * Shows one browser's cookies in a WPF UI. It loads them from a browser adapter on a
 * BackgroundWorker, wraps each one in a CookieViewModel inside CookiesInternal, and exposes a
 * CollectionViewSource whose filter tests cookie properties against the Query. Commands attached
 * to the collection lead to the delete, protect, view and info actions. Deletion runs on a worker,
 * and cookies leave the list only when the adapter reports success. IsBusy is set before each
 * worker starts and is cleared in its completion handler, and refresh and deletion check it so
 * their runs don't overlap. A placeholder subclass, backed by an adapter that does nothing, offers
 * installed browsers not yet shown and portable browsers found in a chosen folder, and inserts
 * them into the main view model's Browsers list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using CookieSpy.Client.Adapters;
using CookieSpy.Client.Model;
using CookieSpy.Client.Properties;
using CookieSpy.Client.Services;
using Common.Foundation;

namespace CookieSpy.Client.ViewModels {

    public class BrowserViewModel : ObservableObject {
        /// <summary>
        /// Every read, update and delete goes through this adapter. It is set once, and the
        /// constructor rejects null.
        /// </summary>
        private readonly BrowserAdapterBase _browserAdapter;
        private string _error;
        private bool _isBusy;
        private bool _isSelected;
        private string _name;
        private QueryViewModel _query;

        public BrowserViewModel(BrowserAdapterBase browserAdapter) {
            if(browserAdapter == null) throw new ArgumentNullException("browserAdapter");

            _browserAdapter = browserAdapter;

            // CookiesInternal has to exist before the CollectionViewSource below, because that
            // view is built from it.
            this.CookiesInternal = new CookieViewModelCollection();
            this.CookiesInternal.CollectionChanged += this.OnCookiesChanged;

            // The commands live on the collection so the cookie list can bind to them. Each one
            // pairs an action with its can-execute check from this class.
            this.CookiesInternal.DeleteCommand = new RelayCommand(this.DeleteCookies, this.CanDeleteCookies);
            this.CookiesInternal.DeleteAllCommand = new RelayCommand(this.DeleteAllCookies, this.CanDeleteAllCookies);
            this.CookiesInternal.ViewCommand = new RelayCommand(this.ViewCookie, this.CanViewCookie);
            this.CookiesInternal.ProtectCommand = new RelayCommand(this.ProtectCookies, this.CanProtectCookies);
            this.CookiesInternal.UnprotectCommand = new RelayCommand(this.UnprotectCookies, this.CanUnprotectCookies);
            this.CookiesInternal.GetInfoCommand = new RelayCommand(this.GetCookieInfo, this.CanGetCookieInfo);

            this.Cookies = new CollectionViewSource { Source = this.CookiesInternal };
            // The filter runs for each item whenever the view refreshes. OnQueryChanged triggers
            // that refresh.
            this.Cookies.Filter += this.OnFilterCookies;
            // View is read only after Source is assigned, because the view is built from the
            // source. Its changes update the count of matching cookies.
            this.Cookies.View.CollectionChanged += this.OnCookiesViewChanged;

            // This command has no can-execute check. OnRefreshCookies returns on its own when
            // IsBusy is set.
            this.RefreshCookiesCommand = new RelayCommand(this.OnRefreshCookies);
        }

        public bool IsInstalled {
            get { return this._browserAdapter.IsInstalled; }
        }

        public bool HasFilter {
            get { return this.Query != null && this.Query.HasTerm(); }
        }

        /// <summary>
        /// Counts only the items that pass the current filter. If the view is not a
        /// ListCollectionView, this returns 0.
        /// </summary>
        public int MatchFilterCookieCount {
            get {
                var view = this.Cookies.View as ListCollectionView;
                if(view != null) {
                    return view.Count;
                }
                return 0;
            }
        }

        public bool HasCookies {
            get { return this.CookiesInternal.Count > 0; }
        }

        public CookieViewModelCollection CookiesInternal { get; private set; }

        public CollectionViewSource Cookies { get; private set;}

        public string ShortName { get; set; }

        public string Name {
            // Falls back to ShortName while no Name has been set. The setter raises no change
            // notification.
            get { return this._name ?? this.ShortName; }
            set {
                this._name = value;
            }
        }

        public string IconPath { get; set; }

        public bool IsSelected {
            get { return this._isSelected; }
            set {
                if(this._isSelected != value) {
                    this._isSelected = value;
                    this.RaisePropertyChanged("IsSelected");
                }
            }
        }

        public bool IsPortable { get; set; }

        public string CookiesPath { get; set; }

        /// <summary>
        /// Only subclasses can set this. AddNewBrowserViewModel sets it to mark its placeholder
        /// tab.
        /// </summary>
        public bool IsNewItemPlaceholder { get; protected set; }

        public QueryViewModel Query {
            get { return this._query; }
            set {
                if(this._query != value) {
                    this._query = value;
                    // The view refresh is queued before the notifications are raised, so bindings
                    // on HasFilter see the new query right away.
                    this.OnQueryChanged();
                    this.RaisePropertyChanged("Query");
                    this.RaisePropertyChanged("HasFilter");
                }
            }
        }

        public string Error {
            get { return this._error; }
            private set {
                // Null and "" count as different here. Going from null to "" raises both
                // notifications, but HasError stays false.
                if (!string.Equals(this._error, value, StringComparison.CurrentCulture)) {
                    this._error = value;
                    this.RaisePropertyChanged("Error");
                    this.RaisePropertyChanged("HasError");
                }
            }
        }

        public bool HasError {
            get { return !string.IsNullOrEmpty(this.Error); }
        }

        public bool IsBusy {
            get { return this._isBusy; }
            set {
                if(this._isBusy != value) {
                    this._isBusy = value;
                    this.RaisePropertyChanged("IsBusy");
                }
            }
        }

        public ICommand RefreshCookiesCommand { get; private set; }

        public ICommand CloseViewCommand { get; set; }

        public ICommand CloseOtherTabsCommand { get; set; }

        private void ProtectCookies() {
            this.ChangeProtection(true);
        }

        private void UnprotectCookies() {
            this.ChangeProtection(false);
        }

        /// <summary>
        /// Both checks use Any. A selection that mixes protected and unprotected cookies enables
        /// Protect and Unprotect together.
        /// </summary>
        public bool CanProtectCookies() {
            return this.CookiesInternal.SelectedCookies.Any(x => !x.IsProtected);
        }

        public bool CanUnprotectCookies() {
            return this.CookiesInternal.SelectedCookies.Any(x => x.IsProtected);
        }

        private void ViewCookie() {
            Debug.WriteLine("BrowserViewModel.ViewCookie(): Adapter = " + this.AdapterName);

            // Only the first selected cookie is opened, even when several are selected.
            CookieViewModel selectedCookie = this.CookiesInternal.SelectedCookies.FirstOrDefault();
            if(selectedCookie != null) {
                // The dialog edits a clone, so cancelling leaves the listed cookie untouched.
                // HasChanges is reset so the clone starts out unmodified.
                CookieViewModel editableCookie = selectedCookie.Clone();
                editableCookie.IsEditable = this._browserAdapter.IsUpdateSupported;
                editableCookie.HasChanges = false;

                bool? result = DialogService.ShowModalViewModel(selectedCookie.Name, editableCookie, false);
                if(result.GetValueOrDefault() == true) {
                    try {
                        // The listed cookie takes the edits only if the dialog returned true,
                        // editing is supported and the adapter reports success. Only
                        // BrowserAdapterException is caught here; other exceptions propagate.
                        if(editableCookie.IsEditable && _browserAdapter.UpdateCookies(selectedCookie, editableCookie)) {
                            selectedCookie.UpdateFrom(editableCookie);
                        }
                    }
                    catch(BrowserAdapterException exc) {
                        DialogService.ShowMessage(exc.Message);
                    }
                }
            }
        }

        private bool CanViewCookie() {
            return this.CookiesInternal.SelectedCount > 0;
        }

        private void DeleteCookies() {
            this.DoDeleteCookies(this.CookiesInternal.SelectedCookies);
        }

        private void DeleteAllCookies() {
            this.DoDeleteCookies(this.CookiesInternal);
        }

        private bool HasRunningBrowser() {
            // Once the user ticks the do-not-show option, the adapter's running-browser check is
            // skipped entirely.
            return !Settings.Default.SkipCheckForRunningBrowser && this._browserAdapter.HasRunningBrowser();
        }

        /// <summary>
        /// Busy or an empty selection disables delete. A single read-only cookie disables it too.
        /// With two or more cookies selected, IsReadOnly is not checked.
        /// </summary>
        private bool CanDeleteCookies() {
            if(this._isBusy) return false;
            if(this.CookiesInternal.SelectedCount == 0) return false;

            if(this.CookiesInternal.SelectedCount == 1) {
                return !this.CookiesInternal.SelectedCookies[0].IsReadOnly;
            }

            return true;
        }

        /// <summary>
        /// Both delete commands come here. Deletion is refused while another worker is running.
        /// </summary>
        private void DoDeleteCookies(IEnumerable<CookieViewModel> cookies) {
            if(this.IsBusy) {
                return;
            }

            if(this.HasRunningBrowser()) {
                var warningModel = new WarningViewModel { Message = string.Format(Resources.RunningBrowserPrompt, this.Name) };
                var res = DialogService.ShowModalViewModel("CookieSpy", warningModel, true);
                // Only an explicit false from the dialog cancels. A null result continues to the
                // deletion.
                if(res == false) { return; }

                // The checkbox choice is saved only after the user confirms.
                Settings.Default.SkipCheckForRunningBrowser = warningModel.DoNotShowThatMessageAgain;
                Settings.Default.Save();
            }

            {
                this.IsBusy = true;

                // The Where is deferred. It is evaluated on the worker inside
                // DeleteCookiesInternal, and again over the source when the completion handler
                // enumerates the returned range.
                var enumerable = cookies.Where(x => x != null && !x.IsProtected);

                var worker = new BackgroundWorker();
                worker.DoWork += this.DeleteCookiesAsync;
                worker.RunWorkerCompleted += this.DeletingCookiesAsyncCompleted;
                // IsBusy was set before starting the worker and is cleared in
                // DeletingCookiesAsyncCompleted.
                worker.RunWorkerAsync(enumerable);
            }
        }

        /// <summary>
        /// Delete All depends only on IsBusy, not on the selection.
        /// </summary>
        private bool CanDeleteAllCookies() {
            if(this._isBusy) return false;
            return true;
        }

        private bool DeleteCookiesInternal(IEnumerable<CookieViewModel> selection) {
            try {
                // Protected and null entries are dropped once more. Each remaining view model
                // becomes a plain Cookie built from its name, value, path and host.
                Cookie[] deletionList = selection.Where(x => x != null && !x.IsProtected)
                        .Select(x => new Cookie(x.Name, x.Value, x.Path, x.Host))
                        .ToArray();

                // An empty list never reaches the adapter. It returns false, so the completion
                // handler removes nothing.
                if(deletionList.Length > 0) return this._browserAdapter.DeleteCookies(deletionList);
            }
            catch(InvalidOperationException exc) {
                // This is called from DoWork, so these two exception types are handled here and
                // yield false rather than reaching e.Error.
                DialogService.ShowMessage(exc.Message);
            }
            catch(BrowserAdapterException exc) {
                DialogService.ShowMessage(exc.Message);
            }

            return false;
        }

        /// <summary>
        /// IsBusy is cleared first, so it is reset even when the worker failed. A worker error is
        /// then rethrown wrapped with the adapter's name.
        /// </summary>
        private void DeletingCookiesAsyncCompleted(object sender, RunWorkerCompletedEventArgs e) {
            this.IsBusy = false;

            if(e.Error != null) {
                var errorMessage = "An error occurred while deleting cookies. " + "[Adapter=" + this.AdapterName + "].";
                throw new CookieActionException(errorMessage, e.Error);
            }

            // A null Result means the adapter reported failure or there was nothing to delete, and
            // the list is left as it is.
            if(e.Result != null) {
                var deletedRange = (IEnumerable<CookieViewModel>)e.Result;

                // remove the deleted cookies from the list
                foreach(CookieViewModel cookieHandle in deletedRange.ToList()) {
                    try {
                        this.CookiesInternal.Remove(cookieHandle);
                    }
                    catch(Exception) {
                        // It is possible that the collection has changed in the meantime
                        // - bad luck: we simply don't remove the cookie from the list.
                    }
                }
            }
        }

        private void DeleteCookiesAsync(object sender, DoWorkEventArgs e) {
            var range = (IEnumerable<CookieViewModel>)e.Argument;
            // On success, Result is the same filtered range that was passed in, so the completion
            // handler removes exactly those cookies.
            e.Result = (DeleteCookiesInternal(range)) ? range : null;
        }

        private bool CanGetCookieInfo() {
            // Info is available only when exactly one cookie is selected. GetCookieInfo checks
            // this again before acting.
            return this.CookiesInternal.SelectedCount == 1;
        }

        private void GetCookieInfo() {
            if(this.CookiesInternal.SelectedCookies.Count == 1) {
                var cookieHandle = this.CookiesInternal.SelectedCookies[0];
                // The info comes from CookiesManager rather than from the adapter.
                var info = CookiesManager.Instance.GetCookieInfo(cookieHandle.Cookie);
                var infoModel = new CookieInfoViewModel(cookieHandle, info);
                DialogService.ShowModalViewModel(infoModel.Title, infoModel, false);
            }
        }

        /// <summary>
        /// Called for a first load and by OnRefreshCookies. It appends to CookiesInternal without
        /// clearing it, and it does not check IsBusy itself.
        /// </summary>
        public void StartLoadingCookies() {
            this.IsBusy = true;

            var worker = new BackgroundWorker();
            worker.DoWork += this.LoadCookiesAsync;
            worker.RunWorkerCompleted += this.LoadingCookiesAsyncCompleted;

            Debug.WriteLine("Prepare Loading [" + this._browserAdapter.GetType().Name + "]...");
            // The adapter is passed as the worker argument, and LoadCookiesAsync casts it back.
            worker.RunWorkerAsync(this._browserAdapter);
        }

        private void LoadingCookiesAsyncCompleted(object sender, RunWorkerCompletedEventArgs e) {
            Debug.WriteLine("Finish Loading [" + this._browserAdapter.GetType().Name + "]");

            this.IsBusy = false;

            if(e.Error == null) {
                // A successful load clears any earlier error text.
                this.Error = "";
                var cookies = e.Result as CookieCollection;
                // A null result adds nothing. NullBrowserAdapter returns null, so the placeholder
                // tab stays empty.
                if(cookies != null) {
                    foreach(Cookie cookie in cookies) {
                        // Protection state is kept by CookiesManager, not by the browser, so it is
                        // looked up for each cookie before the view model copies its fields.
                        cookie.IsProtected = CookiesManager.Instance.IsProtected(this._browserAdapter, cookie);
                        var cookieViewModel = new CookieViewModel {
                            Cookie = cookie,
                            Host = cookie.Domain,
                            Path = cookie.Path,
                            Name = cookie.Name,
                            Value = cookie.Value,
                            Secure = cookie.Secure,
                            HttpOnly = cookie.HttpOnly,
                            Expires = cookie.Expires,
                            IsReadOnly = cookie.IsReadonly,
                            IsProtected = cookie.IsProtected,
                        };

                        this.CookiesInternal.Add(cookieViewModel);
                    }
                }
            }
            else {
                Debug.WriteLine(string.Format("An error occurred while loading cookies. Adapter={0}. {1}", this.AdapterName, e.Error));

                // Adapter errors only set the inline Error text and show no dialog.
                if(e.Error is BrowserAdapterException) {
                    var errorMessage = e.Error != null ? e.Error.Message : "";
                    this.Error = errorMessage;
                    return;
                }

                // Any other error gets a generic label plus a report dialog, with the full
                // exception text as its content.
                this.Error = Resources.BrowserViewModel_LoadErrorLabel;

                var stdError = string.Format(Resources.BrowserViewModel_LoadError, this.Name);
                var errorViewModel = new ErrorReportViewModel { Error = e.Error.ToString(), Prompt = stdError };

                // show it
                bool? result = DialogService.ShowModalViewModel("Error", errorViewModel, false);
                if(result.GetValueOrDefault() == true) {
                    // When the user agrees, the report is sent through BeginInvoke so the UI
                    // thread does not wait for it.
                    Action action = () => ApplicationService.ReportError(errorViewModel.GetFinalErrorReport());
                    action.BeginInvoke(null, null);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread and only calls GetCookies. All UI-bound updates happen in the
        /// completion handler.
        /// </summary>
        private void LoadCookiesAsync(object sender, DoWorkEventArgs e) {
            Debug.WriteLine("Start Loading [" + this.AdapterName + "]...");
            var adapter = (BrowserAdapterBase)e.Argument;
            e.Result = adapter.GetCookies();
        }

        private void OnQueryChanged() {
            // The refresh is queued on the view's dispatcher at Background priority, so it runs
            // after pending work of higher priority.
            Action action = () => this.Cookies.View.Refresh();
            this.Cookies.Dispatcher.BeginInvoke(action, DispatcherPriority.Background);
        }

        private void OnRefreshCookies() {
            if(this.IsBusy) return;

            // The list is cleared before reloading because StartLoadingCookies only appends.
            this.CookiesInternal.Clear();
            this.StartLoadingCookies();
        }

        private void OnCookiesChanged(object sender, NotifyCollectionChangedEventArgs e) {
            this.RaisePropertyChanged("HasCookies");
        }

        private void OnCookiesViewChanged(object sender, NotifyCollectionChangedEventArgs e) {
            this.RaisePropertyChanged("MatchFilterCookieCount");
        }

        /// <summary>
        /// Without a query term, every cookie is accepted. Otherwise a cookie is accepted as soon
        /// as one examined property's ToString matches, and it is rejected if none match. For
        /// example, with ExaminePath set to Host, only Host is tested.
        /// </summary>
        private void OnFilterCookies(object sender, FilterEventArgs e) {
            if(!this.HasFilter) {
                e.Accepted = true;
            }
            else {
                // If the item is not a CookieViewModel, cookie is null. GetExamineProperties then
                // returns nothing and the item is rejected.
                var cookie = e.Item as CookieViewModel;
                var properties = GetExamineProperties(cookie, Query.ExaminePath);

                // iterate over all the properties 
                foreach(var prop in properties) {
                    var value = prop.GetValue(cookie, null);

                    // Null property values are skipped rather than matched as empty text.
                    if(value != null) {
                        // check if it is a match
                        if(this.Query.IsMatch(value.ToString())) {
                            e.Accepted = true;
                            return;
                        }
                    }
                }

                // no match
                e.Accepted = false;
            }
        }

        private string AdapterName {
            get {
                return this._browserAdapter.GetType().Name;
            }
        }

        private void ChangeProtection(bool isProtected) {
            // A copy of the selection is iterated, so changes raised while updating the flags
            // don't disturb the loop.
            var selectedList = this.CookiesInternal.SelectedCookies.ToList();
            selectedList.ForEach(x => {
                // first action one cookie at a time
                CookiesManager.Instance.SetProtection(this._browserAdapter, x.Cookie, isProtected);

                // then update the model accordingly
                x.IsProtected = x.Cookie.IsProtected;
                // Protection can change read-only state as well, so both flags are read back from
                // the underlying Cookie after CookiesManager acts.
                x.IsReadOnly = x.Cookie.IsReadonly;
            });
        }

        /// <summary>
        /// Returns the CookieViewModel properties that the filter tests for the given option. Any
        /// option not listed throws ArgumentOutOfRangeException.
        /// </summary>
        private static IEnumerable<PropertyInfo> GetExamineProperties(CookieViewModel cookie, ExamineOptions path) {
            if(cookie == null) return new PropertyInfo[0];

            Type type = typeof(CookieViewModel);

            switch(path) {
                case ExamineOptions.All:
                    // All returns every public instance property, including non-string ones, which
                    // are matched through their ToString text.
                    return type.GetProperties(BindingFlags.Instance | BindingFlags.Public);

                case ExamineOptions.Host:
                    return new[] { type.GetProperty("Host") };

                case ExamineOptions.Path:
                    return new[] { type.GetProperty("Path") };

                case ExamineOptions.Name:
                    return new[] { type.GetProperty("Name") };

                case ExamineOptions.Value:
                    return new[] { type.GetProperty("Value") };

                default:
                    throw new ArgumentOutOfRangeException("path");
            }
        }
    }

    /// <summary>
    /// The placeholder tab for adding browsers. It lists installed browsers not yet shown and a
    /// fixed set of portable browser kinds.
    /// </summary>
    public class AddNewBrowserViewModel : BrowserViewModel {

        private readonly MainViewModel mainViewModel;

        public AddNewBrowserViewModel(MainViewModel mainViewModel)
            : base(new NullBrowserAdapter()) {

            this.mainViewModel = mainViewModel;
            this.IsNewItemPlaceholder = true;

            this.StandaloneBrowsers = new ObservableCollection<BrowserVisibilityViewModel>();
            this.InitStandaloneBrowsers();
            this.PortableBrowsers = new ObservableCollection<BrowserVisibilityViewModel>();
            this.InitPortableBrowsers();

            // Any change to Browsers rebuilds the standalone list, so shown browsers drop out of
            // it and closed ones come back. The portable list is not rebuilt.
            this.mainViewModel.Browsers.CollectionChanged += this.OnBrowsersCollectionChanged;
            this.SendFeedbackCommand = mainViewModel.SendFeedbackCommand;
        }

        public ObservableCollection<BrowserVisibilityViewModel> StandaloneBrowsers { get; private set; }
        public ObservableCollection<BrowserVisibilityViewModel> PortableBrowsers { get; private set; }
        public bool NoStandaloneBrowsers { get { return !this.StandaloneBrowsers.Any(); } }
        public ICommand SendFeedbackCommand { get; private set; }

        private void OnBrowsersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // readd them
            this.StandaloneBrowsers.Clear();
            this.InitStandaloneBrowsers();

            this.RaisePropertyChanged("NoStandaloneBrowsers");
        }

        private void InitStandaloneBrowsers() {
            // Browsers already present in Browsers are skipped. Each command captures the browser
            // from its own iteration.
            foreach(var browser in this.mainViewModel.StandaloneBrowsers) {
                if(this.mainViewModel.Browsers.Contains(browser)) {
                    continue;
                }
                var handle = new BrowserVisibilityViewModel {
                    Name = browser.Name,
                    IconPath = browser.IconPath,
                    Command = new RelayCommand(() => this.OnAddStandaloneBrowser(browser))
                };
                this.StandaloneBrowsers.Add(handle);
            }
        }

        /// <summary>
        /// Inserts the browser after those standalone browsers that come before it and are already
        /// shown, which keeps their original order. Example: with standalone browsers A, B and C,
        /// and A and C shown, adding B finds A before it, so offset is 1 and the result is A, B, C.
        /// </summary>
        private void OnAddStandaloneBrowser(BrowserViewModel browserViewModel) {
            // find the place where the standard browser shall be added
            var offset = 0;
            // If the browser is not in StandaloneBrowsers, IndexOf gives -1. The loop then does
            // not run, and the browser goes in first.
            var localOffset = this.mainViewModel.StandaloneBrowsers.IndexOf(browserViewModel);
            for(int n = 0; n < localOffset; n++) {
                if(this.mainViewModel.Browsers.Contains(this.mainViewModel.StandaloneBrowsers[n])) {
                    offset++;
                }
            }

            this.mainViewModel.Browsers.Insert(offset, browserViewModel);
            this.mainViewModel.SelectedBrowserIndex = offset;
        }

        /// <summary>
        /// All six entries share the same handler. Which entry is chosen does not matter, because
        /// the locator looks for browsers in whatever folder is picked.
        /// </summary>
        private void InitPortableBrowsers() {
            this.PortableBrowsers.Add(new BrowserVisibilityViewModel {
                Name = "Portable Mozilla Firefox",
                IconPath = "Images/Portable-Firefox.png",
                Command = new RelayCommand(this.OnAddPortableBrowser)
            });

            this.PortableBrowsers.Add(new BrowserVisibilityViewModel {
                Name = "Portable Google Chrome",
                IconPath = "Images/Portable-Google-Chrome.png",
                Command = new RelayCommand(this.OnAddPortableBrowser)
            });

            this.PortableBrowsers.Add(new BrowserVisibilityViewModel {
                Name = "Portable Opera",
                IconPath = "Images/Portable-Opera.png",
                Command = new RelayCommand(this.OnAddPortableBrowser)
            });

            this.PortableBrowsers.Add(new BrowserVisibilityViewModel {
                Name = "Portable Pale Moon",
                IconPath = "Images/Portable-PaleMoon.png",
                Command = new RelayCommand(this.OnAddPortableBrowser)
            });

            this.PortableBrowsers.Add(new BrowserVisibilityViewModel {
                Name = "Portable Comodo Dragon",
                IconPath = "Images/Portable-ComodoDragon.png",
                Command = new RelayCommand(this.OnAddPortableBrowser)
            });

            this.PortableBrowsers.Add(new BrowserVisibilityViewModel {
                Name = "Portable Maxthon3 (Guest account)",
                IconPath = "Images/Portable-Maxthon3.png",
                Command = new RelayCommand(this.OnAddPortableBrowser)
            });
        }

        private void OnAddPortableBrowser() {
            using(var dialog = new System.Windows.Forms.FolderBrowserDialog()) {
                var result = dialog.ShowDialog();
                if(result == System.Windows.Forms.DialogResult.OK) {
                    // The locator looks for portable browsers under the selected folder and
                    // returns their view models.
                    var locator = new PortableBrowserLocator(dialog.SelectedPath);
                    var browserViewModels = locator.LocateBrowsers();
                    if(browserViewModels.Length > 0) {
                        foreach(var browserViewModel in browserViewModels) {
                            // Each browser found goes in just before the current last entry of
                            // Browsers. Since selection moves to each new browser in turn, the
                            // last one found ends up selected, and each starts loading at once.
                            this.mainViewModel.Browsers.Insert(this.mainViewModel.Browsers.Count - 1, browserViewModel);
                            this.mainViewModel.SelectedBrowserIndex = this.mainViewModel.Browsers.IndexOf(browserViewModel);
                            browserViewModel.StartLoadingCookies();
                        }
                    }
                    else {
                        // When nothing is found, the chosen folder is named in the message.
                        var msg = string.Format(Resources.NoPortableBrowsersFound, dialog.SelectedPath);
                        DialogService.ShowMessage(msg);
                    }
                }
            }
        }
    }

    internal class NullBrowserAdapter : BrowserAdapterBase {
        public NullBrowserAdapter() : base("", "") {
        }

        public override CookieCollection GetCookies() {
            return null;
        }

        public override bool UpdateCookies(CookieViewModel oldCookie, CookieViewModel newCookie) {
            return false;
        }

        protected override bool DeleteCookiesCore(Cookie[] cookie) {
            return false;
        }

        public override bool IsInstalled { get { return true; } }
    }
}
