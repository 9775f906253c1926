namespace CookieSpy.Client.ViewModels {
    using System.Windows.Input;
    using Common.Foundation;

    /// <summary>
    /// A browser that the placeholder tab offers to show, with the command that shows it.
    /// </summary>
    public class BrowserVisibilityViewModel : ObservableObject {
        public string Name { get; set; }

        public string IconPath { get; set; }

        public ICommand Command { get; set; }
    }
}
