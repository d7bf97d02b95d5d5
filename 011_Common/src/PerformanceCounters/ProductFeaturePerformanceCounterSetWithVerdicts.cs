using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Aop;
using Enterprise.Common.Collections;
using Enterprise.Common.Helpers.FlaggedEnum;

namespace Common.PerformanceCounters {
  /// <summary>
  /// Describes a set of counters associated with a feature of a product.
  /// </summary>
  /// <typeparam name="TVerdict">The type of the verdict.</typeparam>
  public abstract class ProductFeaturePerformanceCounterSetWithVerdicts<TVerdict>
    : ProductFeaturePerformanceCounterSet where TVerdict : struct {

    /// <summary>
    /// Initializes a new instance of the <see cref="ProductFeaturePerformanceCounterSetWithVerdicts{TVerdict}"/> class.
    /// </summary>
    /// <param name="totalScanned">The total scanned.</param>
    /// <param name="scansPerSecond">The scans per second.</param>
    /// <param name="verdictCounters">The verdict counters. Might contain no more than one counter for any particular TVerdict value.</param>
    /// <param name="timedOutScans">The timed out scans.</param>
    /// <param name="averageScanningTime">The average scanning time.</param>
    /// <param name="activeScanningThreads">The active scanning threads.</param>
    protected ProductFeaturePerformanceCounterSetWithVerdicts(
      PerformanceCounterDescriptor totalScanned
      , PerformanceCounterDescriptor scansPerSecond
      , IDictionary<TVerdict, PerformanceCounterDescriptor> verdictCounters
      , PerformanceCounterDescriptor timedOutScans
      , PerformanceCounterDescriptor averageScanningTime
      , PerformanceCounterDescriptor activeScanningThreads
      )
      : base(totalScanned, scansPerSecond, timedOutScans, averageScanningTime, activeScanningThreads) {
      // Fails fast so that later verdict lookups in the repository cannot miss a key.
      EnsureVerdictCountersDictionaryHasAnElementForEachPossibleVerdict(verdictCounters);
      VerdictCounters = verdictCounters;
    }

    private static void EnsureVerdictCountersDictionaryHasAnElementForEachPossibleVerdict(
      IDictionary<TVerdict, PerformanceCounterDescriptor> verdictCounters
      ) {
      var allPossibleVerdicts = EnumExtensions.GetValues<TVerdict>();
      // Extra keys that are not defined enum values are not rejected; only missing ones are.
      var verdictsMissedInVerdictCountersDictionary = allPossibleVerdicts.Except(verdictCounters.Keys);
      // The message lists every missing verdict, for example "Clean,Infected" when both are
      // absent.
      Guard.CheckFalse(
        verdictsMissedInVerdictCountersDictionary.Any(),
        "Counters for the following verdicts (of type " + typeof (TVerdict).Name
        + ") were not specified: " + verdictsMissedInVerdictCountersDictionary.JoinToString(",")
        );
    }

    /// <summary>
    /// Gets the verdict counters. Contains no more than one counter for any particular TVerdict value.
    /// </summary>
    public IDictionary<TVerdict, PerformanceCounterDescriptor> VerdictCounters { get; private set; }
  }
}
