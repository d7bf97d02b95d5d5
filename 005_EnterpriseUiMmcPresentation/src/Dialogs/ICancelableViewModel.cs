using System.Windows.Input;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// The view model of a dialog that the user can cancel.
    /// </summary>
    public interface ICancelableViewModel
    {
        ICommand CancelCommand { get; }
    }
}
