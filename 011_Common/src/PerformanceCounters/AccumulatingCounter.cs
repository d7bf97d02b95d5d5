/*
 * Wraps a performance counter behind an increment-only interface; disposing the wrapper disposes
 * the wrapped counter, which it therefore owns.
 */
using System.Diagnostics;

using PostSharp.Patterns.Contracts;

namespace Common.PerformanceCounters
{
	public sealed class AccumulatingCounter : IAccumulatingCounter
	{
		private readonly PerformanceCounter _counter;

		public AccumulatingCounter([NotNull] PerformanceCounter counter)
		{
			_counter = counter;
		}

		public void Increment()
		{
			_counter.Increment();
		}

		public void Dispose()
		{
			_counter.Dispose();
		}
	}
}
