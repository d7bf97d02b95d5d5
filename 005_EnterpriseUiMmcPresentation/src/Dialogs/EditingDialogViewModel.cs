/*
 * Holds the OK and Cancel commands that an editing dialog's buttons bind to; both are supplied by
 * the caller and fixed at construction.
 */
using System.Windows.Input;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// The commands of an editing dialog's buttons.
    /// </summary>
    public sealed class EditingDialogViewModel : ICancelableViewModel
    {
        public EditingDialogViewModel(ICommand okCommand, ICommand cancelCommand)
        {
            OkCommand = okCommand;
            CancelCommand = cancelCommand;
        }

        public ICommand OkCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }
    }
}
