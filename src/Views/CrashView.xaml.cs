/*
 * Code-behind that only loads the crash dialog's XAML layout.
 */
using System.Windows.Controls;

namespace CookieSpy.Client.Views {
	public partial class CrashView : UserControl {
		public CrashView() {
			InitializeComponent();
		}
	}
}
