/*
 * Counts operations in progress: Start raises the counter by one and returns a handle that lowers
 * it when disposed, so each Start needs exactly one Dispose.
 */
using System;
using System.Diagnostics;

using Enterprise.Common;

namespace Common.PerformanceCounters
{
	public sealed class ActiveEntitiesCounter : IStopwatchCounter
	{
		private readonly PerformanceCounter _counter;

		public ActiveEntitiesCounter([NotNull] PerformanceCounter counter)
		{
			_counter = counter;
		}

		public IDisposable Start()
		{
			var result = new ActionOnDisposeCaller(() => _counter.Decrement());
			_counter.Increment();
			return result;
		}

		public void Dispose()
		{
			_counter.Dispose();
		}
	}
}
