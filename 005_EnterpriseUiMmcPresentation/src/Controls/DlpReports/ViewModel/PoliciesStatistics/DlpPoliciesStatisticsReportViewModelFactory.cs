/*
 * Builds task settings view models for policies-statistics reports, which reuse the incident-based
 * task settings types. Each CreateViewModel call turns the task's DlpReportSettings into a report
 * settings view model through the stored delegate. That view model, along with the predicate, the
 * task settings and the resource provider, goes to a new
 * DlpIncidentsBasedReportTaskSettingsViewModel.
 */
using System;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.PoliciesStatistics
{
    public class DlpPoliciesStatisticsReportViewModelFactory :
        ITaskViewModelFactory<IDlpIncidentsBasedReportGenerationTaskSettings, DlpIncidentsBasedReportTaskSettingsViewModel>
    {
        /// <summary>
        /// Invoked once per CreateViewModel call, so every task view model gets its own report
        /// settings view model.
        /// </summary>
        private readonly Func<IDlpIncidentsBasedReportSettings, DlpIncidentsBasedReportSettingsViewModel> _createReportSettingsViewModel;

        private readonly IResourceProvider _resourceProvider;

        public DlpPoliciesStatisticsReportViewModelFactory(Func<IDlpIncidentsBasedReportSettings, DlpIncidentsBasedReportSettingsViewModel> createReportSettingsViewModel, IResourceProvider resourceProvider)
        {
            _createReportSettingsViewModel = createReportSettingsViewModel;
            _resourceProvider = resourceProvider;
        }

        public DlpIncidentsBasedReportTaskSettingsViewModel CreateViewModel(Predicate<string> isTaskNameUnique, IDlpIncidentsBasedReportGenerationTaskSettings taskSettings)
        {
            // This constructor takes the name-uniqueness predicate before the task settings, the
            // reverse of the KPI task view model's order. A null taskSettings throws when its
            // DlpReportSettings is read.
            return new DlpIncidentsBasedReportTaskSettingsViewModel(
                isTaskNameUnique, 
                taskSettings,
                _resourceProvider,
                _createReportSettingsViewModel(taskSettings.DlpReportSettings)
                );
        }
    }
}
