using System.Windows;
using Common.Foundation;
using CookieSpy.Client.ViewModels;
using CookieSpy.Client.Views;

namespace CookieSpy.Client.Services
{
	static class DialogService
	{
		internal static bool? ShowModalViewModel(string title, ObservableObject viewModel, bool fixedSize = false)
		{
			ModalViewHost viewHost = new ModalViewHost();
			Window owner = GetOwner();
			if (owner != null) viewHost.Owner = owner;

			ModalViewHostViewModel vm = new ModalViewHostViewModel { Title = title, ViewModel = viewModel };

			if (fixedSize) vm.ResizeMode = ResizeMode.NoResize;

			viewHost.DataContext = vm;

			return viewHost.ShowDialog();
		}

		static Window GetOwner()
		{
			if (Application.Current != null &&
				Application.Current.MainWindow != null &&
				Application.Current.MainWindow.IsVisible)
				return Application.Current.MainWindow;

			return null;
		}

		internal static void ShowMessage(string message)
		{
			MessageBox.Show(message);
		}
	}
}
