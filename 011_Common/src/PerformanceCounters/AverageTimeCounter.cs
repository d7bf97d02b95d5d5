/*
 * Measures average elapsed time. Start records a tick count and returns a disposable; disposing it
 * adds the elapsed ticks to the main counter and one sample to the base counter, and the platform
 * divides the first by the second to form the average.
 */
using System;
using System.Diagnostics;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.Aop;

namespace Common.PerformanceCounters {
  public sealed class AverageTimeCounter : IStopwatchCounter, IDisposable {
    private readonly PerformanceCounter _counter;
    private readonly PerformanceCounter _counterBase;
    private readonly ITicksCountProvider _ticksCountProvider;

    public AverageTimeCounter(
      [ParameterNotNull] PerformanceCounter counter
      , [ParameterNotNull] PerformanceCounter counterBase
      , ITicksCountProvider ticksCountProvider
      ) {
      _counter = counter;
      _counterBase = counterBase;
      _ticksCountProvider = ticksCountProvider;
    }

    public IDisposable Start() {
      var ticksCountAtStart = _ticksCountProvider.GetTicksCount();
      return new ActionOnDisposeCaller(() => ReportInterval(ticksCountAtStart));
    }

    public void Dispose() {
      _counter.Dispose();
      _counterBase.Dispose();
    }

    private void ReportInterval(long ticksCountAtStart) {
      var ticksCountAtFinish = _ticksCountProvider.GetTicksCount();
      // Example: a start at 1000 ticks and a finish at 1250 gives IncrementBy(250) and a base of
      // +1. The units are those of the tick provider.
      _counter.IncrementBy(ticksCountAtFinish - ticksCountAtStart);
      _counterBase.Increment();
    }
  }
}
