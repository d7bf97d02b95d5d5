using System;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.PoliciesStatistics
{
    /// <summary>
    /// View model for configuring DLP reports task.
    /// </summary>
    public sealed class DlpIncidentsBasedReportTaskSettingsViewModel : DlpReportGenerationTaskSettingsViewModelBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DlpIncidentsBasedReportTaskSettingsViewModel(Predicate<string> isTaskNameUnique,
            IDlpReportGenerationTaskSettings reportTaskSettings, IResourceProvider resourceProvider, DlpIncidentsBasedReportSettingsViewModel reportSettingsViewModel)
            : base(reportTaskSettings, isTaskNameUnique, resourceProvider)
        {
            // Name, schedule and enabled state are handled by the base class. The report settings
            // view model is stored here exactly as passed in.
            ReportSettings = reportSettingsViewModel;
        }

        /// <summary>
        /// Gets or sets the report settings in the report generation task.
        /// </summary>
        public DlpIncidentsBasedReportSettingsViewModel ReportSettings { get; set; }
    }
}
