/*
 * Lets a converter be written directly as a markup extension in XAML: ProvideValue hands back the
 * instance the XAML parser created, so no resource entry is needed.
 */
using System;
using System.Windows.Markup;

namespace CookieSpy.Client.Convertors
{
	/// <summary>
	/// Base class for converter used the same markup extension.
	/// </summary>
	public abstract class BaseConverter : MarkupExtension
	{
		#region Public Method

		/// <summary>
		/// Returns an instance of this converter as the value to set on
		/// the property that is beign extended.
		/// </summary>
		/// <param name="serviceProvider"></param>
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		#endregion
	}
}
