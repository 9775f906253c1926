using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;

namespace CookieSpy.Client.Controls
{
	public class ContentControlEx : ContentControl
	{
		protected override void OnContentTemplateChanged(DataTemplate oldContentTemplate,
														 DataTemplate newContentTemplate)
		{
			base.OnContentTemplateChanged(oldContentTemplate, newContentTemplate);
			EventHandler handler = ContentTemplateChanged;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		public event EventHandler ContentTemplateChanged;
	}
}
