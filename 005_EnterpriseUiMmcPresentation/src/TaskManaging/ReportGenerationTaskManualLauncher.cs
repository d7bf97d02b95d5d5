/*
 * Lets a user generate and show the report of a given task on demand. ShowReportGeneratedByTask
 * wraps the work in a tracked async operation labelled with the localized creating-report text.
 */
using Enterprise.Common.Localizing;
using Enterprise.Statistics.Reports.Dlp;
using Enterprise.Ui.Mmc.Common.Bootstrapping.Logging;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Presenters;

namespace Enterprise.Ui.Mmc.Presentation.TaskManaging
{
	/// <summary>
	/// Wraps manual report generation from task.
	/// </summary>
	public sealed class ReportGenerationTaskManualLauncher
	{
		[EventLogAspect]
		public ReportGenerationTaskManualLauncher(
			IDlpReportGenerationTaskRunner reportGenerationTaskRunner,
			ITrackableAsyncOperationPerformer trackableAsyncOperationPerformer,
			IReportPresenter reportPresenter,
			IResourceProvider resourceProvider)
		{
			_reportGenerationTaskRunner = reportGenerationTaskRunner;
			_trackableAsyncOperationPerformer = trackableAsyncOperationPerformer;
			_reportPresenter = reportPresenter;
			_resourceProvider = resourceProvider;
		}

		[EventLogAspect]
		public void ShowReportGeneratedByTask(string taskId)
		{
			// The operation's work does nothing itself and just returns a continuation. Report
			// creation and storing happen inside TryPresentReport when that continuation runs,
			// because the runner call is passed in as a lambda. So taskId is used only when the
			// presenter invokes that factory.
			_trackableAsyncOperationPerformer.Execute(new AsyncOperation(
				_resourceProvider.GetString_Reports_CreatingReport(),
				_ => () => _reportPresenter.TryPresentReport(() => _reportGenerationTaskRunner.CreateAndStoreReport(taskId))));
		}

		private readonly IDlpReportGenerationTaskRunner _reportGenerationTaskRunner;
		private readonly ITrackableAsyncOperationPerformer _trackableAsyncOperationPerformer;
		private readonly IReportPresenter _reportPresenter;
		private readonly IResourceProvider _resourceProvider;
	}
}
