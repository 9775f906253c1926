/*
 * Names the property whose editor should take keyboard focus.
 */
using System;

namespace Common.Foundation.Focus
{
	public class MoveFocusEventArgs : EventArgs
	{
		public MoveFocusEventArgs(string focusedProperty)
		{
			FocusedProperty = focusedProperty;
		}

		public string FocusedProperty { get; private set; }
	}
}
