/*
 * Code-behind that only loads the cookie dialog's XAML layout.
 */
using System.Windows.Controls;

namespace CookieSpy.Client.Views {
	public partial class CookieView : UserControl {
		public CookieView() {
			InitializeComponent();
		}
	}
}
