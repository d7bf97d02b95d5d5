/*
 * Extends the counter repository with one accumulating counter for each verdict value, built
 * through the same factory from the counter set's verdict descriptors. The indexer returns the
 * counter for a verdict, and Dispose releases the base counters first and then the verdict
 * counters.
 */
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Aop;
using Enterprise.Common.Collections;

namespace Common.PerformanceCounters {
  public sealed class PerformanceCounterRepositoryWithVerdicts<TVerdict>
    : PerformanceCounterRepository
    , IPerformanceCounterRepositoryWithVerdicts<TVerdict>
    where TVerdict : struct {
    private readonly IDictionary<TVerdict, IAccumulatingCounter> _verdictCounters;

    public PerformanceCounterRepositoryWithVerdicts(
      [ParameterNotNull] ProductFeaturePerformanceCounterSetWithVerdicts<TVerdict> counterSet
      , PerformanceCounterFactory counterFactory
      )
      : base(counterSet, counterFactory) {
      _verdictCounters = BuildVerdictCounters(counterSet.VerdictCounters, counterFactory);
    }

    public IAccumulatingCounter this[TVerdict verdict] {
      // This uses the dictionary indexer, so a verdict that has no counter throws
      // KeyNotFoundException.
      get { return _verdictCounters[verdict]; }
    }

    private static IDictionary<TVerdict, IAccumulatingCounter> BuildVerdictCounters(
      IEnumerable<KeyValuePair<TVerdict, PerformanceCounterDescriptor>> verdictCounters
      , PerformanceCounterFactory counterFactory
      ) {
      // ToDictionary throws on duplicate keys; the counter set supplies a dictionary, so its keys
      // are already unique.
      return verdictCounters
        .ToDictionary(
          item => item.Key,
          item => counterFactory.CreateAccumulatingCounter(item.Value)
          );
    }

    public override void Dispose() {
      base.Dispose();

      foreach (var accumulatingCounter in _verdictCounters.Values) {
        accumulatingCounter.Dispose();
      }
    }
  }
}
