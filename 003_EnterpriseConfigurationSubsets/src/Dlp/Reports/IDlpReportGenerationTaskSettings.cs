/*
 * Base for DLP report tasks: a validated name, an identity, a schedule, the report type and an
 * enabled switch.
 */
using Enterprise.Configuration.Subsets.Statistics;

namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public interface IDlpReportGenerationTaskSettings : ITaskName, IIdentifiable
    {
        IDlpReportGenerationTaskScheduleSettings ReportGenerationTaskScheduleSettings { get; set; }
        DlpReportType ReportType { get; set; }
        bool IsEnabled { get; set; }
    }
}
