using System;
using System.Windows.Input;

namespace Enterprise.Ui.Mmc.Presentation.Commands
{
    /// <summary>
    /// A command that runs the given action; it can always execute.
    /// </summary>
    public class CommandSkeleton : ICommand
    {
        private readonly Action<object> _execute;

        public CommandSkeleton(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
