/*
 * Adds accumulating counters indexed by a verdict of any struct type, such as an enum.
 */
namespace Common.PerformanceCounters
{
    public interface IPerformanceCounterRepositoryWithVerdicts<in TVerdict> : IPerformanceCounterRepository
        where TVerdict : struct
    {
        IAccumulatingCounter this[TVerdict verdict] { get; }
    }
}
