/*
 * Holds one period's scanning counters: processed, scanned, incident-opening, timed-out and
 * error-skipped items.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    public interface IDlpScanningStatisticsData
    {
        int ProcessedCount { get; set; }
        int ScannedCount { get; set; }
        int OpenedIncidentCount { get; set; }
        int TimedOutCount { get; set; }
        int NotScannedDueToErrorCount { get; set; }
    }
}
