/*
 * Disposable counter whose Start returns an IDisposable, so a timed span can sit inside a using
 * block.
 */
using System;

namespace Common.PerformanceCounters
{
    public interface IStopwatchCounter : IDisposable
    {
        IDisposable Start();
    }
}
