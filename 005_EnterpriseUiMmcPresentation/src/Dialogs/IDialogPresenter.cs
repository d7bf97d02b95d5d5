using System.Windows.Forms;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Shows dialogs modally over the console's window.
    /// </summary>
    public interface IDialogPresenter
    {
        DialogResult ShowDialog(Form dialog);

        DialogResult ShowDialog(CommonDialog dialog);
    }
}
