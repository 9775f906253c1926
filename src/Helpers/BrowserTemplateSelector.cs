namespace CookieSpy.Client.Helpers {
    using System.Windows;
    using System.Windows.Controls;
    using ViewModels;

    /// <summary>
    /// Changes the data template for Browser ItemsControl.
    /// </summary>
    public class BrowserTemplateSelector : DataTemplateSelector {
        public DataTemplate ItemTemplate { get; set; }

        public DataTemplate NewItemTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var browserViewModel = item as BrowserViewModel;
            if (browserViewModel != null) {
                if (browserViewModel.IsNewItemPlaceholder) {
                    return NewItemTemplate;
                }
            }

            return ItemTemplate;
        }
    }
}
