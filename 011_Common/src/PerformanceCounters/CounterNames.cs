/*
 * Holds the performance counter names for average antivirus and antispam scan durations.
 */
namespace Common.PerformanceCounters
{
    public static class CounterNames
    {
        public const string AntivirusAverageScanningTime = "Antivirus scanning average duration";
        public const string AntispamAverageScanningTime = "Antispam scanning average duration";
    }
}
