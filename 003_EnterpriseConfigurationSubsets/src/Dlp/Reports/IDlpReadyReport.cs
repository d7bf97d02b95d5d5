/*
 * A finished report with period bounds, tagged with its DLP report type.
 */
using Enterprise.Configuration.Subsets.Statistics;

namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public interface IDlpReadyReport : IReadyReport
    {
        DlpReportType ReportType { get; set; }
    }
}
