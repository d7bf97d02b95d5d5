using System.Windows.Input;

namespace Enterprise.Ui.Mmc.Presentation.Commands
{
    /// <summary>
    /// A command whose owner tells bound controls when its ability to execute may have changed.
    /// </summary>
    public interface IRaisableCommand : ICommand
    {
        void RaiseCanExecuteChanged();
    }
}
