using System.Windows.Forms;
using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Shows dialogs modally over the console's window through the snap-in's console, as MMC wants a snap-in's
    /// dialogs shown.
    /// </summary>
    public sealed class SnapInDialogPresenter : IDialogPresenter
    {
        private readonly SnapIn _snapIn;

        public SnapInDialogPresenter(SnapIn snapIn)
        {
            _snapIn = snapIn;
        }

        public DialogResult ShowDialog(Form dialog)
        {
            return _snapIn.Console.ShowDialog(dialog);
        }

        public DialogResult ShowDialog(CommonDialog dialog)
        {
            return _snapIn.Console.ShowDialog(dialog);
        }
    }
}
