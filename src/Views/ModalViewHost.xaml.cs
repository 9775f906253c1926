/*
 * The dialog window that DialogService shows. Its content is the view registered for the view
 * model's type; a click on a button marked IsDefault closes it with true, one marked IsCancel
 * with false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CookieSpy.Client.Views
{
	public partial class ModalViewHost : Window
	{
		public ModalViewHost()
		{
			InitializeComponent();
			AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnButtonClick));
		}

		private void OnButtonClick(object sender, RoutedEventArgs e)
		{
			Button button = e.OriginalSource as Button;
			if (button == null) return;

			if (button.IsDefault) DialogResult = true;
			else if (button.IsCancel) DialogResult = false;
		}
	}
}
