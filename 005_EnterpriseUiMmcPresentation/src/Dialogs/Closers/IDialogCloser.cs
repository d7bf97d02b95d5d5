using System.Windows.Forms;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs.Closers
{
    /// <summary>
    /// Closes the dialog that a view model is shown in, with the given result.
    /// </summary>
    public interface IDialogCloser
    {
        void CloseWithResult(DialogResult dialogResult);
    }
}
