/*
 * Shows booleans as the localized Yes or No text and maps text back, where only a case-insensitive
 * match of Yes gives true.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using CookieSpy.Client.Properties;

namespace CookieSpy.Client.Convertors
{
	public class BooleanToYesNoConvertor : BaseConverter, IValueConverter
	{
		#region IValueConverter Members
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Null or any other non-bool value throws instead of producing text.
			if (!(value is bool)) throw new InvalidOperationException("Converts Boolean to String only.");
			return (bool)value ? Resources.YesNoConvertor_Yes : Resources.YesNoConvertor_No;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Any other string, including null, yields false; a value that is not a string fails
			// the cast.
			if (String.Equals((string)value, Resources.YesNoConvertor_Yes, StringComparison.CurrentCultureIgnoreCase))
			{ return true; }
			else
				return false;
		}
		#endregion
	}
}
