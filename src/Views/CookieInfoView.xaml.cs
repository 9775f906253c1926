/*
 * Code-behind that only loads the cookie information dialog's XAML layout.
 */
using System.Windows.Controls;

namespace CookieSpy.Client.Views {
	public partial class CookieInfoView : UserControl {
		public CookieInfoView() {
			InitializeComponent();
		}
	}
}
