/*
 * Lets a view model ask its view to move keyboard focus to the editor of one of its properties.
 */
using System;

namespace Common.Foundation.Focus
{
	public interface IFocusMover
	{
		event EventHandler<MoveFocusEventArgs> MoveFocus;
	}
}
