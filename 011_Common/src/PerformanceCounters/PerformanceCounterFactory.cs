/*
 * Builds counter objects bound to one category on the local machine. The constructor checks once
 * whether the category exists; if it did not, every create method returns a VoidCounter that does
 * nothing, so callers can record values without checking installation. Counter names must match
 * those the registrar created, including the derived base-counter name for average time.
 */
using System.Diagnostics;
using Enterprise.Common;
using Enterprise.Common.Aop;

namespace Common.PerformanceCounters {
  public sealed class PerformanceCounterFactory {
    private readonly string _counterCategoryName;
    private readonly ITicksCountProvider _ticksCountProvider;
    private readonly bool _countersAreInstalled;

    public PerformanceCounterFactory(string counterCategoryName
      , PerformanceCounterCategoriesManager performanceCounterCategoriesManager
      , ITicksCountProvider ticksCountProvider
      ) {
      _counterCategoryName = counterCategoryName;
      _ticksCountProvider = ticksCountProvider;
      // A category installed after this factory is built is not seen; only a new factory picks it
      // up.
      _countersAreInstalled = performanceCounterCategoriesManager.CategoryExists(counterCategoryName);
    }


    public IAccumulatingCounter CreateAccumulatingCounter(
      [ParameterNotNull] PerformanceCounterDescriptor counterDescriptor
      ) {
      AdvancedGuard.CheckValuesNotNull(new { counterDescriptor });
      return CreateAccumulatingCounterImpl(counterDescriptor);
    }


    /// <summary>
    /// This is built the same way as an accumulating counter; the per-second behaviour comes from
    /// the counter type set at registration.
    /// </summary>
    public IAccumulatingCounter CreateCyclesPerSecondCounter(
      [ParameterNotNull] PerformanceCounterDescriptor counterDescriptor
      ) {
      AdvancedGuard.CheckValuesNotNull(new { counterDescriptor });
      return CreateAccumulatingCounterImpl(counterDescriptor);
    }

    public IStopwatchCounter CreateAverageTimeSpentCounter(
      [ParameterNotNull] PerformanceCounterDescriptor counterDescriptor
      ) {
      AdvancedGuard.CheckValuesNotNull(new { counterDescriptor });
      if (!_countersAreInstalled) {
        return new VoidCounter();
      }

      return new AverageTimeCounter(
        CreatePerformanceCounter(counterDescriptor.Name),
        CreatePerformanceCounter(PerformanceCounterRegistrar.GetNameOfBaseCounter(counterDescriptor.Name)),
        _ticksCountProvider
        );
    }


    public IStopwatchCounter CreateActiveEntitiesCounter(
      [ParameterNotNull] PerformanceCounterDescriptor counterDescriptor
      ) {
      AdvancedGuard.CheckValuesNotNull(new { counterDescriptor });
      if (!_countersAreInstalled) {
        return new VoidCounter();
      }

      return new ActiveEntitiesCounter(CreatePerformanceCounter(counterDescriptor.Name));
    }

    private IAccumulatingCounter CreateAccumulatingCounterImpl(
      PerformanceCounterDescriptor counterDescriptor
      ) {
      if (!_countersAreInstalled) {
        return new VoidCounter();
      }

      return new AccumulatingCounter(CreatePerformanceCounter(counterDescriptor.Name));
    }

    private PerformanceCounter CreatePerformanceCounter(string counterName) {
      return new PerformanceCounter
        {
          CategoryName = _counterCategoryName,
          CounterName = counterName,
          MachineName = ".",
          ReadOnly = false
        };
    }

  }
}
