using System.Windows.Controls;

namespace CookieSpy.Client.Views
{
	/// <summary>
	/// Interaction logic for StatisticsView.xaml
	/// </summary>
	public partial class StatisticsView : UserControl
	{
		public StatisticsView()
		{
			InitializeComponent();
		}
	}
}
