/*
 * Code-behind that only loads the feedback dialog's XAML layout.
 */
using System.Windows.Controls;

namespace CookieSpy.Client.Views {
	public partial class FeedbackView : UserControl {
		public FeedbackView() {
			InitializeComponent();
		}
	}
}
