/*
 * Code-behind that only loads the warning dialog's XAML layout.
 */
using System.Windows.Controls;

namespace CookieSpy.Client.Views {
	public partial class WarningView : UserControl {
		public WarningView() {
			InitializeComponent();
		}
	}
}
