/*
 * Code-behind that only loads the placeholder tab's XAML layout.
 */
using System.Windows.Controls;

namespace CookieSpy.Client.Views {
	public partial class AddNewBrowserView : UserControl {
		public AddNewBrowserView() {
			InitializeComponent();
		}
	}
}
