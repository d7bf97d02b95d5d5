using System.Windows.Input;

namespace Enterprise.Ui.Mmc.Common
{
    /// <summary>
    /// Running commands from code.
    /// </summary>
    public static class CommandExtensions
    {
        /// <summary>
        /// Runs the command without a parameter when there is one and it can run now.
        /// </summary>
        public static void SafeExecuteIfPossible(this ICommand command)
        {
            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }
    }
}
