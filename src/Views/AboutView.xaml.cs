/*
 * Code-behind that only loads the About dialog's XAML layout.
 */
using System.Windows.Controls;

namespace CookieSpy.Client.Views {
	public partial class AboutView : UserControl {
		public AboutView() {
			InitializeComponent();
		}
	}
}
