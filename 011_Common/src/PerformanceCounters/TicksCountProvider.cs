/*
 * Returns the high-resolution Stopwatch timestamp, counted in Stopwatch ticks.
 */
using System.Diagnostics;

namespace Common.PerformanceCounters {
  public sealed class TicksCountProvider : ITicksCountProvider {
    public long GetTicksCount() {
      return Stopwatch.GetTimestamp();
    }
  }
}
