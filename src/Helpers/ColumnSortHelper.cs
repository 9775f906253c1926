namespace CookieSpy.Client.Helpers {
    using System.Windows;

    public static class ColumnSortHelper {
        public static readonly DependencyProperty FieldNameProperty =
            DependencyProperty.RegisterAttached("FieldNameProperty",
                                                typeof(string),
                                                typeof(ColumnSortHelper),
                                                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.Inherits));

        public static void SetFieldName(DependencyObject element, string value) {
            element.SetValue(FieldNameProperty, value);
        }

        public static string GetFieldName(DependencyObject element) {
            return (string)element.GetValue(FieldNameProperty);
        }
    }
}
