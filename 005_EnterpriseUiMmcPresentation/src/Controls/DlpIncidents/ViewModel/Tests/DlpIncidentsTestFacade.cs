/*
 * Drives incident pane scenarios for tests by running work on the UI thread through an
 * IUiJobExecuter. It catches the dialogs the pane opens through blocking queues that receive each
 * shown dialog's editing view model. Each public method follows the same order: empty the relevant
 * queue, start a UI job that selects an incident or runs a pane command, and wait on the queue for
 * the dialog that job shows. It then runs a second UI job that acts on that dialog and closes it,
 * and finally calls the awaiter of the first job. The pane view model is only touched inside UI
 * jobs.
 */
using System;
using System.Linq;

using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Dlp;
using Enterprise.Common.Threading;
using Enterprise.Common.Ui;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
    /// <summary>
    /// api for scenario test for incidents on mmc
    /// </summary>
    /// <remarks>
    /// WARNING! BecauseOf of mmc specific every method will
    /// be executed from UI thread!
    /// </remarks>
    public abstract class DlpIncidentsTestFacade<TViewModel, TDlpIncident, TIncidentDetailsViewModel> : IDlpIncidentsTestFacade
        where TViewModel : DlpIncidentViewModelBase<TDlpIncident>
        where TDlpIncident : DlpIncidentBase
        where TIncidentDetailsViewModel : DlpIncidentDetailsViewModelBase<TDlpIncident, TViewModel>
    {
        private readonly IBlockingQueue<EditingViewModel<DlpIncidentStatusUpdateViewModel>> m_statusUpdateDialogShowEvents;
        private readonly IBlockingQueue<EditingViewModel<TIncidentDetailsViewModel>> m_incidentDetailsShowEvents;
        private readonly DlpIncidentsPaneViewModel<TViewModel, TDlpIncident> m_paneViewModel;
        private readonly ITestFilePathSetter m_saveFilePathRequester;
        /// <summary>
        /// Used by SaveToDisk and CloseAllIncidents; ShowIncidentDetails waits up to one minute
        /// instead.
        /// </summary>
        private static readonly TimeSpan DialogShowAwaitTimeout = TimeSpan.FromSeconds(20);
        private readonly IUiJobExecuter m_uiJobExecuter;

        protected DlpIncidentsTestFacade(
            DlpIncidentsPaneViewModel<TViewModel, TDlpIncident> paneViewModel,
            ITestFilePathSetter saveFilePathRequester,
            IBlockingQueue<EditingViewModel<DlpIncidentStatusUpdateViewModel>> statusUpdateDialogShowEvents,
            IBlockingQueue<EditingViewModel<TIncidentDetailsViewModel>> incidentDetailsShowEvents,
            IUiJobExecuter uiJobExecuter)
        {
            m_paneViewModel = paneViewModel;
            m_saveFilePathRequester = saveFilePathRequester;
            m_statusUpdateDialogShowEvents = statusUpdateDialogShowEvents;
            m_incidentDetailsShowEvents = incidentDetailsShowEvents;
            m_uiJobExecuter = uiJobExecuter;
        }

        /// <summary>
        /// Save active content to disk using active filesystem implementation.
        /// </summary>
        /// <param name="incidentGuid">current viewed incident guid</param>
        /// <param name="targetPath">newly added file path</param>
        public void SaveToDisk(Guid incidentGuid, string targetPath)
        {
            // Stale dialog events from earlier calls are discarded first, so the Dequeue below
            // returns the dialog opened by this call's job.
            m_incidentDetailsShowEvents.DropQueueContent();
            var callAwaiter = m_uiJobExecuter.GetJobAwaiter(() =>
                {
                    // The target path is set before the details dialog is opened, so it is already
                    // in place when SaveFileCommand runs below.
                    m_saveFilePathRequester.SetSilentModeWithTestFilePath(targetPath);
                    SelectIncidentWithId(incidentGuid);
                    m_paneViewModel.ShowSelectedIncidentDetails();
                });

            // Waits up to 20 seconds on the calling thread for the details dialog opened by the
            // job above to be reported.
            var incidentDetails = m_incidentDetailsShowEvents.Dequeue(DialogShowAwaitTimeout);
            m_uiJobExecuter.Await(() =>
                {
                    incidentDetails.Edited.SaveFileCommand.ExecuteChecked();
                    incidentDetails.Dialog.CancelCommand.ExecuteChecked();
                });

            // The first job is awaited only after the second job has saved the file and cancelled
            // the dialog.
            callAwaiter();
        }

        /// <summary>
        /// Close all incidents
        /// </summary>
        public void CloseAllIncidents()
        {
            m_statusUpdateDialogShowEvents.DropQueueContent();
            var callAwaiter = m_uiJobExecuter.GetJobAwaiter(()
                => m_paneViewModel.UpdateAllIncidentsStatusesCommand.Execute());
            var statusUpdateViewModel = m_statusUpdateDialogShowEvents.Dequeue(DialogShowAwaitTimeout);
            m_uiJobExecuter.Await(() =>
                {
                    // The status is set to Closed on the edited view model before OK is executed,
                    // so OK confirms the Closed status.
                    statusUpdateViewModel.Edited.Status = DlpIncidentStatus.Closed;
                    statusUpdateViewModel.Dialog.OkCommand.ExecuteChecked();
                });
            callAwaiter();
        }

        /// <summary>
        /// Show incident with specified id
        /// and closes it
        /// </summary>
        /// <param name="incidentGuid">incident id to select and open details</param>
        public void ShowIncidentDetails(Guid incidentGuid)
        {
            m_incidentDetailsShowEvents.DropQueueContent();
            var callAwaiter = m_uiJobExecuter.GetJobAwaiter(() =>
                {
                    SelectIncidentWithId(incidentGuid);
                    m_paneViewModel.ShowSelectedIncidentDetails();
                });
            var incidentDetails = m_incidentDetailsShowEvents.Dequeue(TimeSpan.FromMinutes(1));
            // The dialog is only opened and cancelled; nothing in it is changed.
            m_uiJobExecuter.Await(() => incidentDetails.Dialog.CancelCommand.ExecuteChecked());
            callAwaiter();
        }

        private void SelectIncidentWithId(Guid incidentGuid)
        {
            // Only the pane's currently visible items are searched. SingleOrDefault throws
            // InvalidOperationException when two visible items share the guid. When none match,
            // Guard.GetNotNull is given a factory for an InvalidOperationException naming the
            // guid.
            var incidentViewModel = Guard.GetNotNull(
                m_paneViewModel.PageableViewModel.VisibleItemsCollection.SingleOrDefault(
                    item => item.DlpIncident.IncidentGuid == incidentGuid),
                () => new InvalidOperationException(string.Format("Can't find incident with incidentGuid = {0}", incidentGuid)));
            // The selection is replaced, not extended, by the sequence Yield makes from the found
            // item.
            m_paneViewModel.SelectedItems = incidentViewModel.Yield();
        }
    }
}
