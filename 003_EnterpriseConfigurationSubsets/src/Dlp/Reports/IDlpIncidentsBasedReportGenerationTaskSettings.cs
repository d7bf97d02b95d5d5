/*
 * A report generation task whose report settings are incidents-based.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public interface IDlpIncidentsBasedReportGenerationTaskSettings : IDlpReportGenerationTaskSettings
    {
        IDlpIncidentsBasedReportSettings DlpReportSettings { get; set; }
    }
}
