/*
 * Holds the report generation task lists for incident-based reports and KPI reports as two
 * settable subsets.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public class ReportGenerationTaskListContainer : SettingsContainer
    {
        public IDlpIncidentsBasedReportGenerationTaskSettingsSubset IncidentsBasedTaskList { get; set; }
        public IDlpKpiReportGenerationTaskSettingsSubset SystemKpiTaskList { get; set; }
    }
}
