using System.Windows;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Creates plain editing dialogs, which close on Cancel without asking.
    /// </summary>
    public sealed class EditingDialogFactory : IEditingDialogFactory
    {
        public EditingDialog CreateEditingDialog(string caption, FrameworkElement settingsView, IHelpExecuter helpExecuter)
        {
            return new EditingDialog(caption, settingsView, helpExecuter);
        }
    }
}
