/*
 * Disposable counter whose only operation is a parameterless Increment.
 */
using System;

namespace Common.PerformanceCounters
{
    public interface IAccumulatingCounter : IDisposable
    {
        void Increment();
    }
}
