using System;
using System.Collections.Generic;
using System.ComponentModel;
using Enterprise.Backup.MetadataStore;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common;
using Enterprise.Common.Dlp;
using Enterprise.Scanning.Dlp.Incidents;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using System.Linq;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
  /// <summary>
  ///   "Обертка" вокруг <see cref = "IMetadataProvider" />, преобразующая <see cref = "Metadata" /> в DataGrid-ViewModels.
  /// </summary>
  /// <typeparam name = "TViewModel">Тип ViewModel, который будет создаваться провайдером из Metadata.</typeparam>
  public sealed class DlpIncidentsItemsSource<TViewModel, TDlpIncident> : IItemsProvider<TViewModel>
    , ISortedItemsProvider<TViewModel>, IIncidentsCounters, IDlpIncidentsFilterApplier
    where TViewModel : DlpIncidentViewModelBase<TDlpIncident>
    where TDlpIncident : Enterprise.Common.Dlp.DlpIncidentBase
  {
    public DlpIncidentsItemsSource(IMetadataProvider metadataProvider, Func<Metadata, TViewModel> viewModelCreator)
    {
      _metadataProvider = metadataProvider;
      _viewModelCreator = viewModelCreator;
      // Starts with no sorting rules, leaving order to the provider until Sort is called.
      _sortSettings = new MetadataSortingRule[0];
      // Default filter matches everything, so Count and MaxIncidentId initially cover all
      // incidents.
      CurrentFilter = new EverythingMatchExpression();
    }

    /// <summary>
    ///   Текущее критерии фильтрации. Все метаданные, не соответствующие её выражению будут отброшены.
    /// </summary>
    public MetadataFilteringExpression CurrentFilter { get; private set; }

    /// <summary>
    ///   Изменяет текущее выражение фильтрации на указанное.
    /// </summary>
    /// <param name = "expression">Выражение, будет таким текущим.</param>
    public void Filter(MetadataFilteringExpression expression)
    {
      // Only the expression is replaced; Changed is not raised here, so callers must reload pages
      // themselves.
      CurrentFilter = expression;
    }

    /// <summary>
    ///   Количество всех инцидентов в базе.
    /// </summary>
    public uint TotalIncidentsCount
    {
      get
      {
        // Counts every incident regardless of the current filter, so it can exceed Count.
        return _metadataProvider.GetMetadataCount(new EverythingMatchExpression());
      }
    }

    /// <summary>
    ///   Количество открытых (<see cref="DlpIncidentStatusExtensions.Opened"/>) инцидентов.
    /// </summary>
    public uint OpenedIncidentsCount
    {
      get
      {
        // Counts only opened incidents, again ignoring the current filter.
        return _metadataProvider.GetMetadataCount(DlpIncidentFilters.AnyOfStatuses(DlpIncidentStatusExtensions.Opened));
      }
    }

    public uint MaxIncidentId
    {
      get
      {
        var statistics = _metadataProvider.GetMetadataStatistics
          (new StatisticsCalculationField("MetadataId", StatisticsFunctions.Max), CurrentFilter);

        // The statistic is converted to uint implicitly here; the maximum covers only incidents
        // that pass the current filter, unlike the total count.
        uint maxId = statistics;
        return maxId;
      }
    }

    /// <summary>
    /// Initialized with a no-op handler so it can be raised without a null check.
    /// </summary>
    public event Action Changed = Actions.DoNothing;

    /// <summary>
    ///   Возвращает общее количество Meatadata в этой коллекции.
    /// </summary>
    public int Count
    {
      get
      {
        // The provider returns a uint; the cast to int wraps to a negative value above
        // int.MaxValue.
        return (int) _metadataProvider.GetMetadataCount(CurrentFilter);
      }
    }

    /// <summary>
    ///   Возвращает указанные элементы с указанного смещения.
    /// </summary>
    /// <param name = "zeroBasedPageNumber">Номер страницы данных, начиная с 0.</param>
    /// <param name = "pageSize">Количество элементов на одной странице данных.</param>
    /// <param name = "pagesCount">Количество возвращаемых страниц данных.</param>
    public IEnumerable<TViewModel> Take(int zeroBasedPageNumber, int pageSize, int pagesCount)
    {
      // Sorting and filtering are applied by the metadata provider, so each page reflects the sort
      // and filter current at call time; the result is materialized so view models are created
      // once per call.
      return _metadataProvider.GetMetadata(new MetadataProvidingCriteria(zeroBasedPageNumber, pageSize, pagesCount)
        {
          SortingRule = _sortSettings, FilteringCriteria = CurrentFilter
        }).FoundMetadata
        .Select(metadata => _viewModelCreator(metadata))
        .ToArray();
    }

    /// <summary>
    ///   Возвращает этот же ItemsProvider, но уже в "сортированном" режиме.
    /// </summary>
    public IItemsProvider<TViewModel> SortedItems { get { return this; } }

    /// <summary>
    ///   Выставляет параметры сортировки.
    ///   Все предыдущие настройки сортировки сбрасываются.
    /// </summary>
    /// <param name = "sortMemberPath">Свойство, по которому нужно сортировать.</param>
    /// <param name = "sortDirection">Направление сортировки.</param>
    public void Sort(string sortMemberPath, ListSortDirection sortDirection)
    {
      // An empty or null path keeps the previous sorting instead of clearing it.
      if (string.IsNullOrEmpty(sortMemberPath)) return;
      // Replaces rather than appends, so only one sort column is ever active.
      _sortSettings = new[] { new MetadataSortingRule(sortMemberPath, sortDirection) };
    }

    private readonly IMetadataProvider _metadataProvider;
    private readonly Func<Metadata, TViewModel> _viewModelCreator;
    private MetadataSortingRule[] _sortSettings;
  }
}
