/*
 * Holds the descriptors for a product feature's performance counters: five fixed ones plus one for
 * each verdict value of the enum TVerdict. Subclasses pass all descriptors to the protected
 * constructor. It rejects nulls and any verdict dictionary that lacks an entry for some declared
 * value of TVerdict; extra keys are not checked.
 */
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Collections;
using System.Collections.Generic;
using Enterprise.Common.Helpers.FlaggedEnum;

namespace Common.PerformanceCounters
{
    public abstract class ProductFeaturePerformanceCounterSet<TVerdict> where TVerdict : struct
    {
        protected ProductFeaturePerformanceCounterSet(PerformanceCounterDescriptor totalScanned, PerformanceCounterDescriptor scansPerSecond, IDictionary<TVerdict, PerformanceCounterDescriptor> verdictCounters, PerformanceCounterDescriptor timedOutScans, PerformanceCounterDescriptor averageScanningTime, PerformanceCounterDescriptor activeScanningThreads)
        {
            AdvancedGuard.CheckValuesNotNull(totalScanned, scansPerSecond, verdictCounters, timedOutScans, averageScanningTime, activeScanningThreads);
            EnsureVerdictCountersDictionaryHasAnElementForEachPossibleVerdict(verdictCounters);

            TotalScanned = totalScanned;
            ScansPerSecond = scansPerSecond;
            VerdictCounters = verdictCounters;
            TimedOutScans = timedOutScans;
            AverageScanningTime = averageScanningTime;
            ActiveScanningThreads = activeScanningThreads;
        }

        public PerformanceCounterDescriptor TotalScanned { get; private set; }

        public PerformanceCounterDescriptor ScansPerSecond { get; private set; }

        public IDictionary<TVerdict, PerformanceCounterDescriptor> VerdictCounters { get; private set; }

        public PerformanceCounterDescriptor TimedOutScans { get; private set; }

        public PerformanceCounterDescriptor AverageScanningTime { get; private set; }

        public PerformanceCounterDescriptor ActiveScanningThreads { get; private set; }

        private static void EnsureVerdictCountersDictionaryHasAnElementForEachPossibleVerdict(IDictionary<TVerdict, PerformanceCounterDescriptor> verdictCounters)
        {
            // Takes all enum values minus the dictionary keys. For a verdict enum {Clean,
            // Infected, Failed} with only Clean and Infected supplied, the message lists "Failed".
            var verdictsWithNoCounter = EnumExtensions.GetValues<TVerdict>().Except(verdictCounters.Keys);
            // The query is lazy and runs twice: once for Any and once for the message text, which
            // is built even when nothing is missing.
            Guard.CheckFalse(verdictsWithNoCounter.Any(), "Counters for the following verdicts (of type " + typeof(TVerdict).Name + ") were not specified: " + verdictsWithNoCounter.JoinToString(","));
        }
    }
}
