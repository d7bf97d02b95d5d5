/*
 * Holds scanning counters for two periods: last week and last month.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    public interface IDlpScanningStatisticsSubset
    {
        IDlpScanningStatisticsData LastWeekData { get; set; }
        IDlpScanningStatisticsData LastMonthData { get; set; }
    }
}
