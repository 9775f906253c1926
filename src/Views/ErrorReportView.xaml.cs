/*
 * Code-behind that only loads the error report's XAML layout.
 */
using System.Windows.Controls;
using CookieSpy.Client.ViewModels;

namespace CookieSpy.Client.Views {
	public partial class ErrorReportView : UserControl {
		public ErrorReportView() {
			InitializeComponent();
		}
	}
}
