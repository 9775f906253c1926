namespace CookieSpy.Client.Convertors {
    using System;
    using System.Globalization;
    using System.Windows.Data;

    [ValueConversion(typeof(object), typeof(string))]
    public class  StringFormatConverter: BaseConverter, IValueConverter {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var format = parameter as string;
            if (string.IsNullOrEmpty(format)) {
                return value;
            }

            return string.Format(CultureInfo.CurrentCulture, format, value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return null;
        }

        #endregion
    }
}
