/*
 * Extends the shared report-generation task settings view model for KPI reports by adding a
 * notification settings view model. The task settings, the name-uniqueness predicate and the
 * resource provider go to the base constructor. That constructor runs before NotificationSettings
 * is assigned, so the base cannot see this property during its own construction.
 */
using System;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.Kpi
{
    public class DlpKpiReportTaskSettingsViewModel : DlpReportGenerationTaskSettingsViewModelBase
    {
        public DlpKpiReportTaskSettingsViewModel(IDlpReportGenerationTaskSettings reportTaskSettings, Predicate<string> isTaskNameUnique, IResourceProvider resourceProvider, DlpReportsNotificationSettingsViewModel notificationSettings) : base(reportTaskSettings, isTaskNameUnique, resourceProvider)
        {
            NotificationSettings = notificationSettings;
        }

        public DlpReportsNotificationSettingsViewModel NotificationSettings { get; private set; }
    }
}
