/*
 * Samples a performance counter on a fixed interval and hands each raw sample to a collector, such
 * as the calculator that turns 25 hourly samples into daily figures. The factory first checks that
 * the counter category exists. If it does not, the factory returns a bare object, and no daemon or
 * polling job is created. The daemon starts its job from the constructor, opens the counter on its
 * first poll, and disposes it after the base disposal.
 */
using System;
using System.Diagnostics;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Common.PerformanceCounters;
using Enterprise.Common.Threading;

namespace Common.Cytazo
{
	public static class AverageScanTimeSamplesCollectingDaemonFactory
	{
		public static object Create(
			PerformanceCounterCategoriesManager performanceCounterCategoriesManager,
			IAverageScanTimeSamplesCollector averageScanTimeSamplesCollector,
			TimeSpan averageScanTimeSamplesCollectingInterval,
			IDelayedJobExecuter delayedJobExecuter,
			string categoryName,
			string counterName,
			IComponentLogger logger)
		{
			if (!performanceCounterCategoriesManager.CategoryExists(categoryName))
			{
				return new object();
			}

			return new AverageScanTimeSamplesCollectingDaemon(
				averageScanTimeSamplesCollector,
				averageScanTimeSamplesCollectingInterval,
				delayedJobExecuter,
				categoryName,
				counterName,
				logger);
		}
	}

	public sealed class AverageScanTimeSamplesCollectingDaemon : Daemon
	{
		private PerformanceCounter _performanceCounter;

		private readonly IAverageScanTimeSamplesCollector _averageScanTimeSamplesCollector;

		private readonly string _categoryName;

		private readonly string _counterName;

		public AverageScanTimeSamplesCollectingDaemon(
			IAverageScanTimeSamplesCollector averageScanTimeSamplesCollector,
			TimeSpan averageScanTimeSamplesCollectingInterval,
			IDelayedJobExecuter delayedJobExecuter,
			string categoryName,
			string counterName,
			IComponentLogger logger)
			: base(delayedJobExecuter, logger, "")
		{
			_averageScanTimeSamplesCollector = averageScanTimeSamplesCollector;
			_categoryName = categoryName;
			_counterName = counterName;

			// Assigned before StartJob so that the poll period is already set when the job starts.
			PollPeriod = averageScanTimeSamplesCollectingInterval;

			StartJob();
		}

		protected override TimeSpan PollPeriod { get; }

		protected override void OnDisposed()
		{
			base.OnDisposed();

			_performanceCounter?.Dispose();
		}

		protected override void Poll()
		{
			if (_performanceCounter == null)
			{
				// Created on the first poll rather than in the constructor, so the field stays
				// null if no poll ran, which is why disposal uses the null-conditional call.
				_performanceCounter = CreatePerformanceCounter(_categoryName, _counterName);
			}

			_averageScanTimeSamplesCollector.AddNextHourSample(_performanceCounter.NextSample());
		}

		private static PerformanceCounter CreatePerformanceCounter(string categoryName, string counterName)
		{
			var counter = new PerformanceCounter(categoryName, counterName);
			// Only an AverageTimer32 counter is accepted, because the calculator reads the base
			// value of its samples as a scan count.
			Guard.CheckTrue(counter.CounterType == PerformanceCounterType.AverageTimer32, "AverageTimer32");

			return counter;
		}
	}
}
