/*
 * Does nothing on every call; Start returns this same instance, and its Dispose is empty.
 */
using System;

namespace Common.PerformanceCounters {
  internal sealed class VoidCounter : IAccumulatingCounter, IStopwatchCounter {
    public void Increment() {
    }

    public IDisposable Start() {
      return this;
    }

    public void Dispose() {
    }
  }
}
