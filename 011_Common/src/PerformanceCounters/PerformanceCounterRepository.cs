/*
 * Builds and holds the five counters that measure one product feature's scanning: total scans,
 * scan rate, timeouts, average scan time and active threads. The constructor turns each descriptor
 * of a counter set into a live counter through the factory, picking the counter kind slot by slot.
 * The repository owns the counters it creates, and Dispose releases all five together.
 */
using PostSharp.Patterns.Contracts;

namespace Common.PerformanceCounters
{
	public class PerformanceCounterRepository : IPerformanceCounterRepository
	{
		[NotNull]
		private IAccumulatingCounter _totalScanned;

		[NotNull]
		private IAccumulatingCounter _scansPerSecond;

		[NotNull]
		private IAccumulatingCounter _timedOutScans;

		[NotNull]
		private IStopwatchCounter _averageScanningTime;

		[NotNull]
		private IStopwatchCounter _activeScanningThreads;

		public PerformanceCounterRepository([NotNull] ProductFeaturePerformanceCounterSet counterSet, [NotNull] PerformanceCounterFactory counterFactory)
		{
			TotalScanned = counterFactory.CreateAccumulatingCounter(counterSet.TotalScanned);
			// Though created as a per-second counter, it is exposed through the same
			// increment-only interface as the totals.
			ScansPerSecond = counterFactory.CreateCyclesPerSecondCounter(counterSet.ScansPerSecond);
			TimedOutScans = counterFactory.CreateAccumulatingCounter(counterSet.TimedOutScans);
			// Both of these are stopwatch counters: callers wrap the measured work in Start and
			// dispose the returned handle when it ends.
			AverageScanningTime = counterFactory.CreateAverageTimeSpentCounter(counterSet.AverageScanningTime);
			ActiveScanningThreads = counterFactory.CreateActiveEntitiesCounter(counterSet.ActiveScanningThreads);
		}

		[NotNull]
		public IAccumulatingCounter TotalScanned
		{
			get
			{
				return _totalScanned;
			}
			private set
			{
				_totalScanned = value;
			}
		}

		[NotNull]
		public IAccumulatingCounter ScansPerSecond
		{
			get
			{
				return _scansPerSecond;
			}
			private set
			{
				_scansPerSecond = value;
			}
		}

		[NotNull]
		public IAccumulatingCounter TimedOutScans
		{
			get
			{
				return _timedOutScans;
			}
			private set
			{
				_timedOutScans = value;
			}
		}

		[NotNull]
		public IStopwatchCounter AverageScanningTime
		{
			get
			{
				return _averageScanningTime;
			}
			private set
			{
				_averageScanningTime = value;
			}
		}

		public IStopwatchCounter ActiveScanningThreads
		{
			get
			{
				return _activeScanningThreads;
			}
			private set
			{
				_activeScanningThreads = value;
			}
		}

		/// <summary>
		/// Virtual so a subclass holding more counters can release them as well; such an override
		/// should also call this base method.
		/// </summary>
		public virtual void Dispose()
		{
			TotalScanned.Dispose();
			ScansPerSecond.Dispose();
			TimedOutScans.Dispose();
			AverageScanningTime.Dispose();
			ActiveScanningThreads.Dispose();
		}
	}
}
