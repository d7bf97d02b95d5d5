/*
 * Creates and owns the live performance counters for one product feature. A
 * PerformanceCounterFactory builds them from the descriptors in a
 * ProductFeaturePerformanceCounterSet, using the matching factory method for each counter kind. It
 * also makes one accumulating counter per verdict, reachable through the indexer. Dispose disposes
 * the verdict counters and then the five fixed counters.
 */
using System;
using System.Linq;
using Enterprise.Common;
using System.Collections.Generic;

namespace Common.PerformanceCounters
{
    public sealed class PerformanceCounterRepository<TVerdict> : IPerformanceCounterRepository<TVerdict>, IDisposable where TVerdict : struct
    {
        public PerformanceCounterRepository(ProductFeaturePerformanceCounterSet<TVerdict> counterSet, PerformanceCounterFactory counterFactory)
        {
            AdvancedGuard.CheckValuesNotNull(counterSet, counterFactory);
            _verdictCounters = BuildVerdictCounters(counterSet.VerdictCounters, counterFactory);

            TotalScanned = counterFactory.CreateAccumulatingCounter(counterSet.TotalScanned);
            ScansPerSecond = counterFactory.CreateCyclesPerSecondCounter(counterSet.ScansPerSecond);
            TimedOutScans = counterFactory.CreateAccumulatingCounter(counterSet.TimedOutScans);
            AverageScanningTime = counterFactory.CreateAverageTimeSpentCounter(counterSet.AverageScanningTime);
            ActiveScanningThreads = counterFactory.CreateActiveEntitiesCounter(counterSet.ActiveScanningThreads);
        }

        public IAccumulatingCounter TotalScanned { get; private set; }

        public IAccumulatingCounter ScansPerSecond { get; private set; }

        /// <summary>
        /// The counter set requires a descriptor for every declared enum value, so only a value
        /// outside the declared members raises KeyNotFoundException here.
        /// </summary>
        public IAccumulatingCounter this[TVerdict verdict]
        {
            get { return _verdictCounters[verdict]; }
        }

        public IAccumulatingCounter TimedOutScans { get; private set; }

        public IStopwatchCounter AverageScanningTime { get; private set; }

        public IStopwatchCounter ActiveScanningThreads { get; private set; }

        public void Dispose()
        {
            foreach (var counter in _verdictCounters.Values)
            {
                counter.Dispose();
            }

            TotalScanned.Dispose();
            ScansPerSecond.Dispose();
            TimedOutScans.Dispose();
            AverageScanningTime.Dispose();
            ActiveScanningThreads.Dispose();
        }

        private readonly IDictionary<TVerdict, IAccumulatingCounter> _verdictCounters;

        private static IDictionary<TVerdict, IAccumulatingCounter> BuildVerdictCounters(IEnumerable<KeyValuePair<TVerdict, PerformanceCounterDescriptor>> verdictCounters, PerformanceCounterFactory counterFactory)
        {
            // Keys are copied from the descriptor dictionary, so there is one counter per verdict
            // entry.
            return verdictCounters.ToDictionary(item => item.Key, item => counterFactory.CreateAccumulatingCounter(item.Value));
        }
    }
}
