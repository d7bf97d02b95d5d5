/*
 * Drives the DLP reports pane through its view models so that tests can create reports and
 * scheduled generation tasks, save or delete ready reports, and check the results. Each create
 * method first drains the refresh queue. It then starts the pane command as a UI job without
 * waiting for it, blocks on a queue until the settings dialog appears, fills that dialog and
 * presses OK in a second UI job, and only then waits for the first job to finish. Blocking queues
 * fed from elsewhere carry the list-refreshed and dialog-shown events, and each wait is bounded by
 * a timeout.
 */
using System;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Threading;
using Enterprise.Common.Ui;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Subsets.Statistics;
using Enterprise.Statistics.Reports;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.Kpi;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.PoliciesStatistics;
using Enterprise.Ui.Mmc.Presentation.Controls.Reports.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.Tests
{
    public sealed class DlpReportsUiTestFacade : IDlpReportsUiTestFacade
    {
        /// <summary>
        /// Each list refresh delivers the ready report view models, but this class dequeues them
        /// only as a signal and discards the array.
        /// </summary>
        private readonly IBlockingQueue<DlpReadyReportViewModel[]> _reportsRefreshedEventsQueue;
        /// <summary>
        /// Each dialog queue is typed to one settings dialog, and each create method waits on the
        /// queue matching the dialog its command opens.
        /// </summary>
        private readonly IBlockingQueue<EditingViewModel<ViewModel.IncidentsBased.DlpIncidentsBasedReportExtendedSettingsViewModel>> _reportSettingsShownEventsQueue;
        private readonly IBlockingQueue<EditingViewModel<ViewModel.PoliciesStatistics.DlpIncidentsBasedReportTaskSettingsViewModel>> _incidentBasedReportTaskSettingsShownEventsQueue;
        private readonly IBlockingQueue<EditingViewModel<ViewModel.Kpi.DlpKpiReportTaskSettingsViewModel>> _kpiReportTaskSettingsShownEventsQueue;
        private readonly IBlockingQueue<EditingViewModel<ViewModel.IncidentsBased.DlpIncidentsBasedReportTaskExtendedSettingsViewModel>> _incidentBasedReportExtendedSettingsShownEventsQueue;
        private readonly IUiJobExecuter _uiJobExecuter;
        private readonly DlpReportsPaneViewModel _reportsPaneViewModel;
        private readonly ReadyReportsViewModel<DlpReadyReportViewModel, IDlpReadyReport> _readyReportsViewModel;
        private readonly ITestFilePathSetter _saveFilePathRequester;
        /// <summary>
        /// Dialog waits and removal waits get 10 seconds, while waits for scheduled generation get
        /// 4 minutes instead.
        /// </summary>
        private readonly TimeSpan _dialogShowTimeout = TimeSpan.FromSeconds(10);
        /// <summary>
        /// CreateDlpIncidentsDetailedReport also uses this timeout, to wait for the new report to
        /// appear in the list.
        /// </summary>
        private readonly TimeSpan _reportRemovingTimeout = TimeSpan.FromSeconds(10);

        public DlpReportsUiTestFacade(
            DlpReportsPaneViewModel reportsPaneViewModel,
			ReadyReportsViewModel<DlpReadyReportViewModel, IDlpReadyReport> readyReportsViewModel,
            IUiJobExecuter uiJobExecuter,
            ITestFilePathSetter saveFilePathRequester,
            IBlockingQueue<DlpReadyReportViewModel[]> reportsRefreshedEventsQueue,
            IBlockingQueue<EditingViewModel<ViewModel.IncidentsBased.DlpIncidentsBasedReportExtendedSettingsViewModel>> reportSettingsShownEventsQueue, 
			IBlockingQueue<EditingViewModel<ViewModel.PoliciesStatistics.DlpIncidentsBasedReportTaskSettingsViewModel>> incidentBasedReportTaskSettingsShownEventsQueue,
            IBlockingQueue<EditingViewModel<ViewModel.IncidentsBased.DlpIncidentsBasedReportTaskExtendedSettingsViewModel>> incidentBasedReportExtendedSettingsShownEventsQueue,
			IBlockingQueue<EditingViewModel<ViewModel.Kpi.DlpKpiReportTaskSettingsViewModel>> kpiReportTaskSettingsShownEventsQueue)
        {
            _reportsPaneViewModel = reportsPaneViewModel;
            _readyReportsViewModel = readyReportsViewModel;
            _uiJobExecuter = uiJobExecuter;
            _saveFilePathRequester = saveFilePathRequester;
            _reportsRefreshedEventsQueue = reportsRefreshedEventsQueue;
            _incidentBasedReportTaskSettingsShownEventsQueue = incidentBasedReportTaskSettingsShownEventsQueue;
			_incidentBasedReportExtendedSettingsShownEventsQueue = incidentBasedReportExtendedSettingsShownEventsQueue;
			_kpiReportTaskSettingsShownEventsQueue = kpiReportTaskSettingsShownEventsQueue;
        	_reportSettingsShownEventsQueue = reportSettingsShownEventsQueue;
        }

        public void CreateDlpIncidentsDetailedReport(int reportPeriodInMinutes)
        {
            // Drops stale refresh events so that the wait at the end sees a refresh caused by this
            // creation and not an earlier one.
            _reportsRefreshedEventsQueue.DropQueueContent();

			// The command job is started but awaited only after its dialog has been confirmed
			// below, so the returned delegate is kept for that later wait.
			var jobAwaiter = _uiJobExecuter
				.GetJobAwaiter(() => _reportsPaneViewModel.ReportsViewModel.CreateIncidentsDetailedReportCommand.ExecuteChecked());
	
            var dialogSettings = AwaitDlpReportSettingsDialogShown();

            _uiJobExecuter.Await(() =>
                                 	{
                                 		// For example, 30 minutes gives a period from 30 minutes
                                 		// ago to now; DateTime.Now is read twice, so ToDate can be
                                 		// marginally later than FromDate plus 30 minutes.
                                 		dialogSettings.Edited.ReportPeriod.FromDate = DateTime.Now.AddMinutes(-reportPeriodInMinutes);
                                 		dialogSettings.Edited.ReportPeriod.ToDate = DateTime.Now;

                                 		dialogSettings.Dialog.OkCommand.ExecuteChecked();
                                 	});

            // The OK press above lets the command job complete, so this wait returns.
            jobAwaiter();

            AwaitDlpReportsListRefreshed(_reportRemovingTimeout);
        }

        public void CreateDlpIncidentsDetailedReportGenerationTask(string reportTaskName, DateTime taskStartTime)
        {
            // Clears old refresh events so that a later AwaitDlpReportGenerated waits for a
            // refresh that comes after this task is added.
            _reportsRefreshedEventsQueue.DropQueueContent();

			var jobAwaiter = _uiJobExecuter
				.GetJobAwaiter(() => _reportsPaneViewModel.TasksViewModel.AddIncidentsDetailedReportGenerationTaskCommand.ExecuteChecked());
  
            // The detailed-incidents task and the user-statistics task both open the extended task
            // settings dialog, so they wait on the same queue.
            var dialogSettings = AwaitDlpIncidentBasedReportExtendedSettingsDialogShown();

            _uiJobExecuter.Await(
                () =>
                    {
                        // Runs inside the UI job because it writes dialog view model properties.
                        SetReportTaskSettings(dialogSettings, reportTaskName, taskStartTime);

                        dialogSettings.Dialog.OkCommand.ExecuteChecked();
                    });

            jobAwaiter();
        }

        /// <summary>
        /// Follows the same sequence as the detailed-incidents task, but through the by-users task
        /// command.
        /// </summary>
        public void CreateDlpUserStatisticsReportGenerationTask(string reportTaskName, DateTime taskStartTime)
        {
            _reportsRefreshedEventsQueue.DropQueueContent();

            var jobAwaiter = _uiJobExecuter
                .GetJobAwaiter(() => _reportsPaneViewModel.TasksViewModel.AddReportByUsersGenerationTaskCommand.ExecuteChecked());

            var dialogSettings = AwaitDlpIncidentBasedReportExtendedSettingsDialogShown();
			
            _uiJobExecuter.Await(
                () =>
					{
						SetReportTaskSettings(dialogSettings, reportTaskName, taskStartTime);
						
						dialogSettings.Dialog.OkCommand.ExecuteChecked();
					});

            jobAwaiter();
        }

        /// <summary>
        /// The KPI task dialog has its own view model type and queue, but it is filled through the
        /// same shared settings helper.
        /// </summary>
        public void CreateDlpKpiReportGenerationTask(string reportTaskName, DateTime taskStartTime)
        {
            _reportsRefreshedEventsQueue.DropQueueContent();

            var jobAwaiter = _uiJobExecuter
                .GetJobAwaiter(() => _reportsPaneViewModel.TasksViewModel.AddSystemKpiReportGenerationTaskCommand.ExecuteChecked());

			var dialogSettings = AwaitDlpKpiReportTaskSettingsDialogShown();

            _uiJobExecuter.Await(
                () =>
    					{
    						SetReportTaskSettings(dialogSettings, reportTaskName, taskStartTime);
						
    						dialogSettings.Dialog.OkCommand.ExecuteChecked();
    					});

            jobAwaiter();
        }

        public void CreateDlpPoliciesStatisticsReportGenerationTask(string reportTaskName, DateTime taskStartTime)
        {
            _reportsRefreshedEventsQueue.DropQueueContent();

            var jobAwaiter = _uiJobExecuter
                .GetJobAwaiter(() => _reportsPaneViewModel.TasksViewModel.AddPoliciesStatisticsReportGenerationTaskCommand.ExecuteChecked());

			// The policies-statistics task opens the non-extended task settings dialog, unlike the
			// incident-based tasks above.
			var dialogSettings = AwaitDlpIncidentBasedReportTaskSettingsDialogShown();

            _uiJobExecuter.Await(
                () =>
    					{
    						SetReportTaskSettings(dialogSettings, reportTaskName, taskStartTime);

    						dialogSettings.Dialog.OkCommand.ExecuteChecked();
						});

            jobAwaiter();
        }

        public void AwaitDlpReportGenerated()
        {
            // Scheduled generation can take minutes, hence the long timeout; it relies on a task
            // creation method having drained the refresh queue first.
            AwaitDlpReportsListRefreshed(TimeSpan.FromMinutes(4));
        }

        public void CheckGeneratedReportPeriod(string reportTaskName, DateTime taskStartTime)
        {
            // Single fails if no ready report, or more than one, carries this name, so task names
            // must be unique among ready reports.
            DlpReadyReportViewModel reportViewModel = _readyReportsViewModel.Items.Single(item => item.ReportName == reportTaskName);

            // The expected period starts at midnight of the day before the start day and ends at
            // the start day's midnight as passed through TrimPeriodEndDate; the time of day in
            // taskStartTime is ignored.
            DateTime taskStartDate = taskStartTime.Date;
            var expectedPeriod = new DateTimePeriod(taskStartDate.AddDays(-1),
                                                    PeriodFormattingUtils.TrimPeriodEndDate(taskStartTime.Date));

            // Any non-zero comparison result counts as a mismatch, whichever direction it differs
            // in.
            if (reportViewModel.ReportPeriod.CompareTo(expectedPeriod) != 0)
            {
                throw new Exception("Report period:" + reportViewModel.ReportPeriod + " doesn't meet the expected one:" + expectedPeriod);
            }
        }

        public void SaveToDisk(string reportId, string targetPath)
        {
            // Sets silent mode with the given path before SaveCommand runs, so that the save
            // command is handed targetPath.
            _saveFilePathRequester.SetSilentModeWithTestFilePath(targetPath);

            _uiJobExecuter.Await(() =>
                                     	{
                                     		// Selecting only this report first makes the save act
                                     		// on it; the lookup runs inside the UI job together
                                     		// with the command.
                                     		_readyReportsViewModel.SelectionChangedCommand.ExecuteChecked(new[] {GetReportById(reportId)});
                                     		_readyReportsViewModel.SaveCommand.ExecuteChecked();
                                     	});
        }

        public DlpReportData[] GetAllDlpReports()
        {
            // Items is read inside a UI job and copied into plain DlpReportData values, so callers
            // receive an array detached from the view models.
            return _uiJobExecuter
                .EvaluateInJob(() => _readyReportsViewModel.Items
                                        .Select(item => new DlpReportData(item.Id, item.ReportName, item.CreationDate))
                                        .ToArray());
        }

        public void RemoveReport(string reportId)
        {
            // Drops stale refresh events so that the wait below matches the refresh caused by this
            // delete.
            _reportsRefreshedEventsQueue.DropQueueContent();

            _uiJobExecuter.Await(() =>
		{
			_readyReportsViewModel.SelectionChangedCommand.ExecuteChecked(new[] { GetReportById(reportId) });
			_readyReportsViewModel.DeleteCommand.ExecuteChecked();
		}
		);

            // After the refresh the view is checked, so a report still listed with this id makes
            // the call fail.
            AwaitDlpReportsListRefreshed(_reportRemovingTimeout);

            CheckReportRemoved(reportId);
        }

        private void CheckReportRemoved(string reportId)
        {
            // Fails with the message if any listed report still has this id.
            Guard.CheckTrue(_readyReportsViewModel.Items.All(report => report.Id != reportId), "report must have been removed from view");
        }

        private DlpReadyReportViewModel GetReportById(string reportId)
        {
            // Single fails when the id is missing or appears more than once.
            return _readyReportsViewModel.Items.Single(report => report.Id == reportId);
        }

        /// <summary>
        /// The base-class constraint lets one helper set the name, enabled flag and schedule on
        /// every task dialog type.
        /// </summary>
        private static void SetReportTaskSettings<TSettingsViewModel>(EditingViewModel<TSettingsViewModel> dialogSettings,
                                                              string reportTaskName, DateTime taskStartTime)
        	where TSettingsViewModel: DlpReportGenerationTaskSettingsViewModelBase
        {
            dialogSettings.Edited.ReportName = reportTaskName;
            // Enables the task so that it will run on its schedule.
            dialogSettings.Edited.IsEnabled = true;
            // Selects the period-of-days schedule type so that the PeriodOfDaysSchedule settings
            // set next take effect.
            dialogSettings.Edited.Schedule.ScheduleType = ReportGenerationTaskScheduleType.PeriodOfDaysScheduleSet;
            // Only the time of day of the start goes into a daily schedule.
            dialogSettings.Edited.Schedule.PeriodOfDaysSchedule.TimeOfDay = taskStartTime.TimeOfDay;
        }

        private EditingViewModel<ViewModel.IncidentsBased.DlpIncidentsBasedReportExtendedSettingsViewModel> AwaitDlpReportSettingsDialogShown()
		{
        	// The returned EditingViewModel pairs the editable settings (Edited) with the dialog
        	// whose OkCommand confirms them.
        	return _reportSettingsShownEventsQueue.Dequeue(_dialogShowTimeout);
        }

		private EditingViewModel<ViewModel.IncidentsBased.DlpIncidentsBasedReportTaskExtendedSettingsViewModel> AwaitDlpIncidentBasedReportExtendedSettingsDialogShown()
		{
			return _incidentBasedReportExtendedSettingsShownEventsQueue.Dequeue(_dialogShowTimeout);
		}

		private EditingViewModel<ViewModel.PoliciesStatistics.DlpIncidentsBasedReportTaskSettingsViewModel> AwaitDlpIncidentBasedReportTaskSettingsDialogShown()
		{
			return _incidentBasedReportTaskSettingsShownEventsQueue.Dequeue(_dialogShowTimeout);
		}

		private EditingViewModel<ViewModel.Kpi.DlpKpiReportTaskSettingsViewModel> AwaitDlpKpiReportTaskSettingsDialogShown()
		{
			return _kpiReportTaskSettingsShownEventsQueue.Dequeue(_dialogShowTimeout);
		}

        /// <summary>
        /// Only the arrival of a refresh matters, so the dequeued array is ignored.
        /// </summary>
        private void AwaitDlpReportsListRefreshed(TimeSpan timeout)
        {
            _reportsRefreshedEventsQueue.Dequeue(timeout);
        }
    }
}
