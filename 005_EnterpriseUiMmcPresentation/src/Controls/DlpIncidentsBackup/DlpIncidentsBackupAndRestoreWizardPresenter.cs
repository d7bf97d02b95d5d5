/*
 * Shows the backup and restore wizard as a dialog and then runs a reload callback. Each Present
 * call builds a new wizard form from the stored view model factory and title, shows it through the
 * dialog presenter, and disposes it afterwards.
 */
using System;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup
{
    /// <summary>
    /// Presents wizard dialog
    /// </summary>
    public sealed class DlpIncidentsBackupAndRestoreWizardPresenter
    {
        private readonly Func<IDialogCloser, NavigationWindowViewModel> _createWizardViewModel;
        private readonly IDialogPresenter _dialogPresenter;
        private readonly string _dialogTitle;

        /// <summary>
        /// Constructor
        /// </summary>
        public DlpIncidentsBackupAndRestoreWizardPresenter(IDialogPresenter dialogPresenter, Func<IDialogCloser, NavigationWindowViewModel> createWizardViewModel, string dialogTitle)
        {
            _dialogPresenter = dialogPresenter;
            _createWizardViewModel = createWizardViewModel;
            _dialogTitle = dialogTitle;
        }

        /// <summary>
        /// Presents the wizard dialog
        /// </summary>
        /// <param name="reloadPageAction">Callback to reload pane content after dialog is shown.</param>
        internal void Present(Action reloadPageAction)
        {
            using (var wizardForm = new DlpIncidentsBackupAndRestoreWizard(_createWizardViewModel, _dialogTitle))
            {
                _dialogPresenter.ShowDialog(wizardForm);
                // The reload callback runs once ShowDialog returns, whatever the wizard's outcome,
                // and before the form is disposed. If ShowDialog throws, the callback is not
                // called.
                reloadPageAction();
            }
        }
    }
}
