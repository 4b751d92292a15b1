using System;
using System.Windows.Input;

namespace MvvmExtentions.Commands
{
    /// <summary>
    /// A command that runs CommandAction with its parameter. It can always execute.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        public Action<object> CommandAction { get; set; }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            CommandAction?.Invoke(parameter);
        }
    }
}
