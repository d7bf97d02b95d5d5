/*
 * A KPI report task needs only the common notification settings.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public interface IDlpKpiReportGenerationTaskSettings : IDlpReportGenerationTaskSettings
    {
        ICommonDlpReportSettings DlpReportSettings { get; set; }
    }
}
