using System;
using System.Windows.Input;

namespace Enterprise.Ui.Mmc.Presentation.Commands
{
    /// <summary>
    /// A command that runs the given action while its condition holds (always, when it has none).
    /// </summary>
    public class CommandSkeleton : ICommand, IRaisableCommand
    {
        private readonly Action<object> _execute;
        private readonly Func<bool> _canExecute;

        public CommandSkeleton(Action<object> execute)
        {
            _execute = execute;
        }

        public CommandSkeleton(Action action)
            : this(action, null)
        {
        }

        public CommandSkeleton(Action executeAction, Func<bool> canExecuteAction)
        {
            _execute = _ => executeAction();
            _canExecute = canExecuteAction;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        /// <summary>
        /// Tells bound controls to ask <see cref="CanExecute"/> again.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
