/*
 * Builds the task-level settings view model for incidents-based DLP report generation tasks. The
 * constructor fixes a creator delegate for the inner report settings view model, a resource
 * provider and three help topic ids. CreateViewModel combines these with the per-call task
 * settings and name-uniqueness check.
 */
using System;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased
{
	public class DlpIncidentsBasedReportViewModelFactory :
		ITaskViewModelFactory<IDlpIncidentsBasedReportGenerationTaskSettings,
			DlpIncidentsBasedReportTaskExtendedSettingsViewModel>
	{
		/// <summary>
		/// Invoked once per CreateViewModel with that task's DlpReportSettings, so each task view
		/// model gets its own inner settings view model.
		/// </summary>
		private readonly Func<IDlpIncidentsBasedReportSettings, DlpIncidentsBasedReportExtendedSettingsViewModel>
			_createReportSettingsViewModel;

		private readonly string _commonTabHelpTopicId;
		private readonly string _additionalTabHelpTopicId;
		private readonly string _scheduleTabHelpTopicId;

		private readonly Enterprise.Common.Localizing.IResourceProvider _resourceProvider;

		public DlpIncidentsBasedReportViewModelFactory(
			Func<IDlpIncidentsBasedReportSettings, DlpIncidentsBasedReportExtendedSettingsViewModel>
				createReportSettingsViewModel, Enterprise.Common.Localizing.IResourceProvider resourceProvider,
			string commonTabHelpTopicId, string additionalTabHelpTopicId, string scheduleTabHelpTopicId)
		{
			_createReportSettingsViewModel = createReportSettingsViewModel;
			_resourceProvider = resourceProvider;
			_commonTabHelpTopicId = commonTabHelpTopicId;
			_additionalTabHelpTopicId = additionalTabHelpTopicId;
			_scheduleTabHelpTopicId = scheduleTabHelpTopicId;
		}

		public
			DlpIncidentsBasedReportTaskExtendedSettingsViewModel CreateViewModel(Predicate<string> isTaskNameUnique,
				IDlpIncidentsBasedReportGenerationTaskSettings taskSettings)
		{
			// The uniqueness predicate is passed straight through rather than stored, so it can
			// differ per call; taskSettings must be non-null because its DlpReportSettings is read
			// first.
			return new DlpIncidentsBasedReportTaskExtendedSettingsViewModel(isTaskNameUnique, taskSettings,
				_createReportSettingsViewModel(taskSettings.DlpReportSettings), _resourceProvider, _commonTabHelpTopicId,
				_additionalTabHelpTopicId, _scheduleTabHelpTopicId);
		}
	}
}
