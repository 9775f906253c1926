/*
 * Code-behind of a browser's tab. It keeps the list's selection in the tab's SelectedCookies,
 * sorts by a column when its header is clicked (a second click the other way), opens a cookie on
 * a double-click, selects all the cookies and opens the folder of the cookie store.
 */
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common.Helpers;
using CookieSpy.Client.Helpers;
using CookieSpy.Client.ViewModels;

namespace CookieSpy.Client.Views {
	public partial class BrowserView : UserControl {
		public BrowserView() {
			InitializeComponent();
		}

		private BrowserViewModel Browser {
			get { return DataContext as BrowserViewModel; }
		}

		/// <summary>
		/// The tab control shows every browser in this same view, and the list starts a browser
		/// with nothing selected, so the browser left behind forgets its selection too.
		/// </summary>
		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
			var oldBrowser = e.OldValue as BrowserViewModel;
			if(oldBrowser != null) {
				oldBrowser.CookiesInternal.SelectedCookies.Clear();
			}
		}

		private void OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
			var browser = Browser;
			if(browser == null) return;

			var selected = browser.CookiesInternal.SelectedCookies;
			foreach(CookieViewModel cookie in e.RemovedItems) {
				selected.Remove(cookie);
			}
			foreach(CookieViewModel cookie in e.AddedItems) {
				if(!selected.Contains(cookie)) selected.Add(cookie);
			}
		}

		private void OnColumnHeaderClick(object sender, RoutedEventArgs e) {
			var header = e.OriginalSource as GridViewColumnHeader;
			var browser = Browser;
			if(header == null || header.Column == null || browser == null) return;

			string field = ColumnSortHelper.GetFieldName(header.Column);
			if(string.IsNullOrEmpty(field)) return;

			var sorts = browser.Cookies.View.SortDescriptions;
			var direction = sorts.Count > 0 && sorts[0].PropertyName == field && sorts[0].Direction == ListSortDirection.Ascending
				? ListSortDirection.Descending
				: ListSortDirection.Ascending;
			sorts.Clear();
			sorts.Add(new SortDescription(field, direction));
		}

		private void OnCookieDoubleClick(object sender, MouseButtonEventArgs e) {
			var browser = Browser;
			if(browser != null && browser.CookiesInternal.ViewCommand.CanExecute(null)) {
				browser.CookiesInternal.ViewCommand.Execute(null);
			}
		}

		private void OnSelectAllClick(object sender, RoutedEventArgs e) {
			cookiesList.SelectAll();
		}

		private void OnCookiesPathClick(object sender, RoutedEventArgs e) {
			var browser = Browser;
			if(browser != null && !string.IsNullOrEmpty(browser.CookiesPath)) {
				BrowserUtils.OpenUrl(Path.GetDirectoryName(browser.CookiesPath));
			}
		}
	}
}
