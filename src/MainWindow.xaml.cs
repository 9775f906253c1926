/*
 * Code-behind for the main window. It opens the settings button's context menu under the button on
 * click and selects the first tab once the window has loaded. A NullReferenceException raised
 * while the automation peer is created becomes no peer. Typing in the toolbar's search box opens
 * the search panel, and the panel's term box takes focus when the search asks for it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common.Foundation.Focus;
using CookieSpy.Client.ViewModels;

namespace CookieSpy.Client
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			InitializeComponent();
		}

		protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
		{
			try {
				return base.OnCreateAutomationPeer();
			}
			catch(NullReferenceException) {
				return null;
			}
		}

		/// <summary>
		/// The menu is opened from code on a normal click, with the button as placement target, so
		/// it drops down below the button.
		/// </summary>
		private void OnSettingsClick(object sender, RoutedEventArgs e) {
			Button btn = e.OriginalSource as Button;
			if(btn != null && btn.ContextMenu != null) {
				btn.ContextMenu.PlacementTarget = btn;
				btn.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
				btn.ContextMenu.IsOpen = true;
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e) {
			tabView.SelectedIndex = 0;
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
			var oldViewModel = e.OldValue as MainViewModel;
			if(oldViewModel != null) {
				((IFocusMover)oldViewModel.Search).MoveFocus -= OnMoveFocus;
			}

			var newViewModel = e.NewValue as MainViewModel;
			if(newViewModel != null) {
				((IFocusMover)newViewModel.Search).MoveFocus += OnMoveFocus;
			}
		}

		/// <summary>
		/// Only the user's typing opens the panel; text the binding writes back does not.
		/// </summary>
		private void OnSearchBoxTextChanged(object sender, TextChangedEventArgs e) {
			var viewModel = DataContext as MainViewModel;
			if(viewModel != null && SearchBox.IsKeyboardFocused && !viewModel.Search.Visible) {
				viewModel.Search.Visible = true;
			}
		}

		/// <summary>
		/// Focus stays in the toolbar's search box while the user types there. The panel has just
		/// been made visible, so the term box is focused once layout has run.
		/// </summary>
		private void OnMoveFocus(object sender, MoveFocusEventArgs e) {
			if(e.FocusedProperty == "QueryTerm" && !SearchBox.IsKeyboardFocused) {
				Dispatcher.BeginInvoke(new Action(() => {
					SearchTermBox.Focus();
					SearchTermBox.SelectAll();
				}), DispatcherPriority.Input);
			}
		}
	}
}
