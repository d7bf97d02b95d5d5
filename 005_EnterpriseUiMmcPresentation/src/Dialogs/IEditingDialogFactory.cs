using System.Windows;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Creates the dialogs in which data is edited.
    /// </summary>
    public interface IEditingDialogFactory
    {
        EditingDialog CreateEditingDialog(string caption, FrameworkElement settingsView, IHelpExecuter helpExecuter);
    }
}
