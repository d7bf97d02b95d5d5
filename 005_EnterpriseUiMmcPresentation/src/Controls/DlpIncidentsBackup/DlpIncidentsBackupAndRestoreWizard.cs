using System;
using System.Windows.Forms;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;
using System.Windows;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.View;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup
{
    /// <summary>
    ///  WF form hosting WPF Wizard View and ViewModel
    /// </summary>
    internal sealed class DlpIncidentsBackupAndRestoreWizard: CancelableWindowsFormHostingWpfView
    {
        /// <summary>
        /// Initializes the form and wizard content
        /// </summary>
        /// <param name="createWizardViewModel">Function to create <see cref="NavigationWindowViewModel"/> and initializes command to close the form</param>
        /// <param name="dialogTitle">Wizard dialog title</param>
        public DlpIncidentsBackupAndRestoreWizard(Func<IDialogCloser, NavigationWindowViewModel> createWizardViewModel, string dialogTitle)
            :base(dialogTitle)
        {
            // The base constructor has already created DialogCloser. The view model gets it so the
            // wizard can close its own hosting form.
            var wizardViewModel = createWizardViewModel(DialogCloser);
            // The same view model instance is the view's DataContext and is passed to Initialize.
            Initialize(new DlpIncidentsBackupView{ DataContext = wizardViewModel }, wizardViewModel);
        }
    }
}
