/*
 * An ICommand that runs an Action, enabled while the optional Func<bool> says so. WPF asks again
 * whenever CommandManager.RequerySuggested fires.
 */
using System;
using System.Windows.Input;

namespace Common.Foundation
{
	public class RelayCommand : ICommand
	{
		readonly Action execute;
		readonly Func<bool> canExecute;

		public RelayCommand(Action execute, Func<bool> canExecute = null)
		{
			if (execute == null) throw new ArgumentNullException("execute");

			this.execute = execute;
			this.canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public bool CanExecute(object parameter)
		{
			return canExecute == null || canExecute();
		}

		public void Execute(object parameter)
		{
			execute();
		}
	}
}
