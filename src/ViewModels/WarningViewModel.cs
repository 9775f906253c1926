namespace CookieSpy.Client.ViewModels {
    using Common.Foundation;

    /// <summary>
    /// A warning the user confirms or cancels, and may ask not to see again.
    /// </summary>
    public class WarningViewModel : ObservableObject {
        public string Message { get; set; }

        public bool DoNotShowThatMessageAgain { get; set; }
    }
}
