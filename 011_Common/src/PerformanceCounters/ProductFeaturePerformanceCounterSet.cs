/*
 * Holds the five descriptors that name one product feature's scanning counters, which
 * PerformanceCounterRepository reads to build live counters. The constructor is protected, so each
 * feature supplies its own names and descriptions through a subclass. Every setter is private, so
 * the descriptors stay fixed after construction.
 */
using PostSharp.Patterns.Contracts;

namespace Common.PerformanceCounters
{
	public class ProductFeaturePerformanceCounterSet
	{
		private PerformanceCounterDescriptor _totalScanned;

		private PerformanceCounterDescriptor _scansPerSecond;

		private PerformanceCounterDescriptor _timedOutScans;

		private PerformanceCounterDescriptor _averageScanningTime;

		private PerformanceCounterDescriptor _activeScanningThreads;

		/// <summary>
		/// Arguments map to slots by position and all five share one type, so swapping two still
		/// compiles but labels the counters wrongly.
		/// </summary>
		protected ProductFeaturePerformanceCounterSet([NotNull] PerformanceCounterDescriptor totalScanned, [NotNull] PerformanceCounterDescriptor scansPerSecond, [NotNull] PerformanceCounterDescriptor timedOutScans, [NotNull] PerformanceCounterDescriptor averageScanningTime, [NotNull] PerformanceCounterDescriptor activeScanningThreads)
		{
			TotalScanned = totalScanned;
			ScansPerSecond = scansPerSecond;
			TimedOutScans = timedOutScans;
			AverageScanningTime = averageScanningTime;
			ActiveScanningThreads = activeScanningThreads;
		}

		[NotNull]
		public PerformanceCounterDescriptor TotalScanned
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
		public PerformanceCounterDescriptor ScansPerSecond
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
		public PerformanceCounterDescriptor TimedOutScans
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
		public PerformanceCounterDescriptor AverageScanningTime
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

		public PerformanceCounterDescriptor ActiveScanningThreads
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
	}
}
