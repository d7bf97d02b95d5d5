/*
 * Collects counter definitions and installs them as one single-instance category when disposed.
 * Each Add method appends creation data with the counter type for its kind, and the average-time
 * kind also appends a base counter. Nothing reaches the system until Dispose, so every Add call
 * must come before it. The category is created only if it does not already exist, so definitions
 * for an existing category are ignored.
 */
using System;
using System.Diagnostics;
using Enterprise.Common;
using Enterprise.Common.Aop;
using Enterprise.Common.Localizing;

namespace Common.PerformanceCounters {
  public sealed class PerformanceCounterRegistrar : IDisposable {
    /// <summary>
    /// Insertion order is kept; the average-time method adds its base entry right after the main
    /// one, which is the order the platform expects for base counters.
    /// </summary>
    private readonly CounterCreationDataCollection _counters = new CounterCreationDataCollection();
    private readonly string _counterCategoryName;
    private readonly string _counterCategoryDescription;
    private readonly PerformanceCounterCategoriesManager _performanceCounterCategoriesManager;
    private readonly IResourceProvider _resourceProvider;

    public PerformanceCounterRegistrar(
      string counterCategoryName
      , string counterCategoryDescription
      , PerformanceCounterCategoriesManager performanceCounterCategoriesManager
      , IResourceProvider resourceProvider
      ) {
      _counterCategoryName = counterCategoryName;
      _counterCategoryDescription = counterCategoryDescription;
      _performanceCounterCategoriesManager = performanceCounterCategoriesManager;
      _resourceProvider = resourceProvider;
    }


    public void AddAccumulatingCounter(
      [ParameterNotNull] PerformanceCounterDescriptor counterDescriptor
      ) {
      AdvancedGuard.CheckValuesNotNull(new { counterDescriptor });
      _counters.Add(MakeCounterCreationData(counterDescriptor, PerformanceCounterType.NumberOfItems32));
    }


    public void AddCyclesPerSecondCounter(
      [ParameterNotNull] PerformanceCounterDescriptor counterDescriptor
      ) {
      AdvancedGuard.CheckValuesNotNull(new { counterDescriptor });
      _counters.Add(MakeCounterCreationData(counterDescriptor, PerformanceCounterType.RateOfCountsPerSecond32));
    }


    public void AddAverageTimeSpentCounter(
      [ParameterNotNull] PerformanceCounterDescriptor counterDescriptor
      ) {
      AdvancedGuard.CheckValuesNotNull(new { counterDescriptor });
      _counters.Add(MakeCounterCreationData(counterDescriptor, PerformanceCounterType.AverageTimer32));
      _counters.Add(MakeBaseCounterCreationData(counterDescriptor));
    }

    /// <summary>
    /// Active-entities counters use the same NumberOfItems32 type as accumulating ones; they differ
    /// only in the wrapper class the factory returns for them.
    /// </summary>
    public void AddActiveEntitiesCounter(
      [ParameterNotNull] PerformanceCounterDescriptor counterDescriptor
      ) {
      AdvancedGuard.CheckValuesNotNull(new { counterDescriptor });
      _counters.Add(MakeCounterCreationData(counterDescriptor, PerformanceCounterType.NumberOfItems32));
    }

    public void Dispose() {
      // When the category already exists, nothing is created or updated, so a changed counter list
      // is not applied while that category is present.
      if (!_performanceCounterCategoriesManager.CategoryExists(_counterCategoryName)) {
        _performanceCounterCategoriesManager.CreateCategory(
          _counterCategoryName,
          _counterCategoryDescription,
          PerformanceCounterCategoryType.SingleInstance,
          _counters
          );
      }
    }

    private CounterCreationData MakeCounterCreationData(
      PerformanceCounterDescriptor counterDescriptor
      , PerformanceCounterType counterType
      ) {
      return new CounterCreationData
        {
          CounterName = counterDescriptor.Name,
          CounterHelp = counterDescriptor.DescriptionGetter(_resourceProvider),
          CounterType = counterType,
        };
    }

    private CounterCreationData MakeBaseCounterCreationData(PerformanceCounterDescriptor counterDescriptor) {
      return new CounterCreationData
        {
          CounterName = GetNameOfBaseCounter(counterDescriptor.Name),
          CounterHelp = counterDescriptor.DescriptionGetter(_resourceProvider),
          CounterType = PerformanceCounterType.AverageBase,
        };
    }

    public static string GetNameOfBaseCounter(
      [ParameterNotNullOrWhiteSpace] string mainCounterName
      ) {
      AdvancedGuard.CheckValuesNotNull(new { mainCounterName });
      // Example: "Scan Time" gives "Scan Time Base"; the factory calls this too when it opens the
      // base counter.
      return string.Format("{0} Base", mainCounterName);
    }

  }
}
