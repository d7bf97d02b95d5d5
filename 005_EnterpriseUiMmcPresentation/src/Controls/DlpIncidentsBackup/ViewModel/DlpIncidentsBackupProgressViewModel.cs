/*
 * Drives the wizard page that shows live incident-backup progress. When the page is displayed it
 * executes the wizard's Next command itself. The archiver's Progress and OperationCompleted
 * events, subscribed in the constructor, feed the counters and the completion flag. Progress
 * updates are queued through the UI job executer, which sets the two counts and then announces the
 * composed ProgressMessage. A cancel request asks for confirmation first; once confirmed, it
 * writes CancelOperationRequested into the shared backup context and closes the dialog with
 * Cancel, but after OperationCompleted has fired it does nothing.
 */
using System;
using System.Windows.Forms;
using Enterprise.Common;
using Enterprise.Common.Threading;
using Enterprise.Common.Ui;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.ViewModel
{
    public sealed class DlpIncidentsBackupProgressViewModel :
        PageViewModel,
        ICancelableOperationPage
    {
        private readonly IConfirmationRequester _confirmationRequester;
        private readonly IDialogCloser _dialogCloser;
        private readonly DlpIncidentsBackupContext _context;
        private readonly IResourceProvider _resourceProvider;
        private readonly IUiJobExecuter _uiJobExecuter;
        private readonly IFormatProvider _formatProvider;

        /// <summary>
        /// Set directly in the archiver's OperationCompleted handler, not through the UI job
        /// executer; once true, RequestCancelOperation returns without prompting.
        /// </summary>
        private bool _operationCompleted;
        private uint _processedIncidentsCount;
        private uint _totalIncidentsToArchiveCount;

        /// <summary>
        /// backupIncidents goes to the base as its first command and an EmptyAsyncCommand as its
        /// second; the archiver passed here is only used to subscribe to its two events and is not
        /// stored.
        /// </summary>
        public DlpIncidentsBackupProgressViewModel(
            DlpIncidentsBackupContext context,
            IAsyncCommandExecuter backupIncidents,
            IConfirmationRequester confirmationRequester,
            IIncidentsArchiver incidentsArchiver,
            IResourceProvider resourceProvider,
            IUiJobExecuter uiJobExecuter,
            IFormatProvider formatProvider,
            IDialogCloser dialogCloser)
            : base(backupIncidents, new EmptyAsyncCommand())
        {
            _context = context;
            _confirmationRequester = confirmationRequester;
            _resourceProvider = resourceProvider;
            _uiJobExecuter = uiJobExecuter;
            _formatProvider = formatProvider;
            _dialogCloser = dialogCloser;

            incidentsArchiver.Progress += Weak.Action<IncidentsBackupStatistics>(OnProgress);
            incidentsArchiver.OperationCompleted += Weak.Action<IncidentsBackupStatistics>(OnOperationCompleted);
        }

        public uint ProcessedIncidentsCount
        {
            get { return _processedIncidentsCount; }
            private set
            {
                // Returning on an equal value avoids a property-change notification when a
                // progress report repeats the same count; the total's setter below does the same.
                if (_processedIncidentsCount == value)
                {
                    return;
                }

                _processedIncidentsCount = value;
                InvokePropertyChanged(() => ProcessedIncidentsCount);
            }
        }

        public uint TotalIncidentsToArchiveCount
        {
            get { return _totalIncidentsToArchiveCount; }
            private set
            {
                if (_totalIncidentsToArchiveCount == value)
                {
                    return;
                }

                _totalIncidentsToArchiveCount = value;
                InvokePropertyChanged(() => TotalIncidentsToArchiveCount);
            }
        }

        public override bool IsBackEnabled
        {
            get { return false; }
        }

        public override bool IsNextEnabled
        {
            get { return false; }
        }

        public string ProgressMessage
        {
            get 
            {
                // Built on each read from the two counts: 3 processed of 10 passes "3" and "10",
                // formatted with the injected format provider. It has no setter, so OnProgress
                // must raise its change notification explicitly.
                return _resourceProvider.GetString_DlpIncidentBackup_WaitForIncidentsBackup(
                        ProcessedIncidentsCount.ToString(_formatProvider),
                        TotalIncidentsToArchiveCount.ToString(_formatProvider)); 
            }
        }

        public override void OnPageDisplayed()
        {
            // Starts the backup as soon as the page appears; IsNextEnabled returns false, so the
            // user cannot press Next on this page and this call is what triggers the command.
            Wizard.NextCommand.Execute();
        }

        public bool CanCancel
        {
            get { return false; }
        }

        public void RequestCancelOperation()
        {
            if (_operationCompleted)
            {
                return;
            }

            // The prompt's default button is No, so accepting the default keeps the backup
            // running; the callback runs only on an explicit confirm.
            _confirmationRequester.RequestConfirmation(
                _resourceProvider.GetString_DlpIncidentBackup_DoCancelIncidentsBackup(),
                () =>
                {
                    // Records the cancel request in the shared backup context, then closes the
                    // dialog with a Cancel result.
                    _context.CancelOperationRequested = true;
                    _dialogCloser.CloseWithResult(DialogResult.Cancel);
                },
                ConfirmationDefaultMessageBoxButton.No);
        }

        private void OnProgress(IncidentsBackupStatistics statistics)
        {
            // Statistics arrive from the archiver event; the update is queued as a job on the UI
            // job executer instead of being applied inside the handler.
            _uiJobExecuter.Add(() =>
            {
                TotalIncidentsToArchiveCount = statistics.TotalIncidentsToArchiveCount;
                ProcessedIncidentsCount = statistics.ProcessedIncidentsCount;

                // The setters notify only their own property, so the derived message needs this
                // separate notification after both counts are updated.
                InvokePropertyChanged(() => ProgressMessage);
            });
        }

        private void OnOperationCompleted(IncidentsBackupStatistics statistics)
        {
            _operationCompleted = true;
        }
    }
}
