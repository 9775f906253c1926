/*
 * Holds the state of the cookie search panel: a visibility flag, the query being edited, the
 * browser to search and the fields a search can examine. The query being edited lives in
 * QueryInternal. Every change to it, and every change to Visible, raises a change notice for
 * Query, so bindings read a fresh snapshot. Query hands out a copy while the panel is shown and
 * null while it is hidden, so a closed panel means no search. Each time the panel is shown,
 * MoveFocus is raised naming QueryTerm.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using CookieSpy.Client.Properties;
using Common.Foundation;
using Common.Foundation.Focus;

namespace CookieSpy.Client.ViewModels {
	public class SearchViewModel : ObservableObject, IFocusMover {
		private QueryViewModel queryInternal;
		private bool visible;
		private BrowserViewModel browser;

		public SearchViewModel() {
			CloseCommand = new RelayCommand(() => Visible = false);

			QueryInternal = new QueryViewModel();

			ExamineOptionList = new ObservableCollection<ExamineOptionsInfo> {
				new ExamineOptionsInfo(ExamineOptions.All, Resources.SearchView_ExamineAll),
				new ExamineOptionsInfo(ExamineOptions.Host, Resources.SearchView_ExamineHost),
				new ExamineOptionsInfo(ExamineOptions.Path, Resources.SearchView_ExaminePath),
				new ExamineOptionsInfo(ExamineOptions.Name, Resources.SearchView_ExamineName),
				new ExamineOptionsInfo(ExamineOptions.Value, Resources.SearchView_ExamineValue),
			};
		}

		/// <summary>
		/// Null means no search is active. Otherwise the result is a copy, so later edits to
		/// QueryInternal never change a query already handed out.
		/// </summary>
		public QueryViewModel Query {
			get {
				return Visible ? QueryInternal.Clone() : null;
			}
		}

		public QueryViewModel QueryInternal {
			get {
				return queryInternal;
			}
			set {
				if(queryInternal != value) {
					// Unhooks the old query so that its edits stop raising Query notices here.
					if(queryInternal != null) {
						queryInternal.PropertyChanged -= OnQueryPropertyChanged;
					}

					queryInternal = value;

					if(queryInternal != null) {
						queryInternal.PropertyChanged += OnQueryPropertyChanged;
					}
					RaisePropertyChanged("Query");
				}
			}
		}

		void OnQueryPropertyChanged(object sender, PropertyChangedEventArgs e) {
			RaisePropertyChanged("Query");
		}

		/// <summary>
		/// Reads and writes straight through to QueryInternal, so QueryInternal must be set first;
		/// the constructor does this.
		/// </summary>
		public string QueryTerm {
			get {
				return QueryInternal.Term;
			}
			set {
				QueryInternal.Term = value;
			}
		}

		public bool Visible {
			get {
				return visible;
			}
			set {
				if(visible != value) {
					visible = value;
					RaisePropertyChanged("Visible");
					RaisePropertyChanged("Query");
				}

				// Emit the MoveFocus event and specify the incoming focus
				if(value) {
					RaiseMoveFocus("QueryTerm");
				}
			}
		}

		public BrowserViewModel Browser {
			get {
				return browser;
			}
			set {
				if(browser != value) {
					browser = value;
					RaisePropertyChanged("Browser");
				}
			}
		}

		public ObservableCollection<ExamineOptionsInfo> ExamineOptionList { get; private set; }
		public ICommand CloseCommand { get; private set; }

		public event EventHandler<MoveFocusEventArgs> MoveFocus;

		/// <summary>
		/// Copies the delegate to a local before the null check, so the check and the call use the
		/// same handler list.
		/// </summary>
		private void RaiseMoveFocus(string focusedProperty) {
			var moveFocus = MoveFocus;
			if(moveFocus != null) {
				var args = new MoveFocusEventArgs(focusedProperty);
				moveFocus(this, args);
			}
		}
	}

	public class ExamineOptionsInfo {
		public ExamineOptions Value { get; private set; }
		public string Name { get; private set; }

		public ExamineOptionsInfo(ExamineOptions value, string name) {
			Value = value;
			Name = name;
		}
	}
}
