using System;
using System.Windows.Input;

namespace Enterprise.Common
{
    /// <summary>
    /// Runs commands as a user would, who can press only an enabled button.
    /// </summary>
    public static class CommandExtensions
    {
        /// <summary>
        /// Executes the command; throws <see cref="InvalidOperationException"/> when it cannot be executed now.
        /// </summary>
        public static void ExecuteChecked(this ICommand command, object parameter = null)
        {
            Guard.CheckTrue(command.CanExecute(parameter), () => new InvalidOperationException("The command cannot be executed now."));
            command.Execute(parameter);
        }

        /// <summary>
        /// Executes the command without a parameter, as a button that gives it none does.
        /// </summary>
        public static void Execute(this ICommand command)
        {
            command.Execute(null);
        }
    }
}
