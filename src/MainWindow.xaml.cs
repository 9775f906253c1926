/*
 * Code-behind for the main window. It opens the settings button's context menu under the button on
 * click and selects the first tab once the window has loaded. A NullReferenceException raised
 * while the automation peer is created becomes no peer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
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
	}
}
