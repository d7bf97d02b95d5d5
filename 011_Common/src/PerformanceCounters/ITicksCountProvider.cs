/*
 * Abstracts reading a tick count, which it returns as a long.
 */
namespace Common.PerformanceCounters
{
    public interface ITicksCountProvider
    {
        long GetTicksCount();
    }
}
