/*
 * Groups scanning performance counters: three accumulating counters for total scans, scans per
 * second and timeouts, and two stopwatch counters for average scanning time and active threads.
 */
namespace Common.PerformanceCounters
{
    public interface IPerformanceCounterRepository
    {
        IAccumulatingCounter TotalScanned { get; }
        IAccumulatingCounter ScansPerSecond { get; }
        IAccumulatingCounter TimedOutScans { get; }

        IStopwatchCounter AverageScanningTime { get; }
        IStopwatchCounter ActiveScanningThreads { get; }
    }
}
