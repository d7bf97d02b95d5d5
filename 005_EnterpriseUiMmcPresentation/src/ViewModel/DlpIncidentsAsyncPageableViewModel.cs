/*
 * Keeps one page of DLP incident view models for display and reloads it when the filter, sort
 * order, current page or page size changes. Each change is queued on the remote-call executer as a
 * job that applies the filter or sort, captures the page position, then reads the counters and
 * page items off the UI thread. The UI executer then replaces the visible collection, updates the
 * navigator's item count, raises IncidentCountsChanged and publishes ViewModelRefreshed with the
 * page's incidents. ILoader.Load runs the same reload directly on the caller's thread and does not
 * pass errors to the error presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common;
using Enterprise.Common.Dlp;
using Enterprise.Common.Logging.Reactive;
using Enterprise.Common.Threading;
using Enterprise.Common.Ui;
using Enterprise.Configuration;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Logging;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    [Concurrent]
    public sealed class DlpIncidentsAsyncPageableViewModel
        <TIncidentViewModel, TDlpIncident> : IDlpIncidentsPageableViewModel<TIncidentViewModel>, ILoader
            where TIncidentViewModel : DlpIncidentViewModelBase<TDlpIncident> where TDlpIncident : DlpIncidentBase
    {
        private readonly PageNavigatorViewModel _pageNavigator;
        /// <summary>
        /// Starts as a no-op, so OnPageContentArrived can raise it without a null check.
        /// </summary>
        private Action<DlpIncidentCounts> _incidentCountsChanged = Actions.DoNothing;
        private readonly IDlpIncidentsFilterApplier _dlpIncidentsFilterApplier;
        private readonly IGeneralErrorPresenter _errorPresenter;
        private readonly IReactiveEventPublisher<AsyncPageableViewModelEvents> _reactiveEventPublisher;
        private readonly IIncidentsCounters _incidentsCounters;
        private readonly IJobExecuter _remoteCallExecuter;
        private readonly ISortedItemsProvider<TIncidentViewModel> _sortedItemsProvider;
        private readonly IUiJobExecuter _uiExecuter;
        private readonly ShapeShiftedObservableCollection<TIncidentViewModel> _visibleItems;

        public DlpIncidentsAsyncPageableViewModel(PageNavigatorViewModel pageNavigator,
                                                  ISortedItemsProvider<TIncidentViewModel> sortedItemsProvider,
                                                  IDlpIncidentsFilterApplier dlpIncidentsFilterApplier,
                                                  IIncidentsCounters incidentsCounters,
                                                  IJobExecuter remoteCallExecuter, IUiJobExecuter uiExecuter,
                                                  IGeneralErrorPresenter errorPresenter,
                                                  IReactiveEventPublisher<AsyncPageableViewModelEvents> reactiveEventPublisher)
        {
            _visibleItems = new ShapeShiftedObservableCollection<TIncidentViewModel>();
            _pageNavigator = pageNavigator;
            SubscribePageNavigatorEvents();

            _sortedItemsProvider = sortedItemsProvider;
            _dlpIncidentsFilterApplier = dlpIncidentsFilterApplier;
            _incidentsCounters = incidentsCounters;
            _remoteCallExecuter = remoteCallExecuter;
            _uiExecuter = uiExecuter;
            _errorPresenter = errorPresenter;
            _reactiveEventPublisher = reactiveEventPublisher;
        }

        public MetadataFilteringExpression CurrentFilter
        {
            get { return _dlpIncidentsFilterApplier.CurrentFilter; }
        }

        public PageNavigatorViewModel PageNavigator
        {
            get { return _pageNavigator; }
        }

        public IObservableEnumerable VisibleItems
        {
            get { return _visibleItems; }
        }

        public IEnumerable<TIncidentViewModel> VisibleItemsCollection
        {
            get { return _visibleItems; }
        }

        public event Action<DlpIncidentCounts> IncidentCountsChanged
        {
            add { _incidentCountsChanged += value; }
            remove { _incidentCountsChanged -= value; }
        }

        public void Filter(MetadataFilteringExpression expression)
        {
            Refresh(() => _dlpIncidentsFilterApplier.Filter(expression));
        }

        public void Sort(string sortMemberPath, System.ComponentModel.ListSortDirection sortDirection)
        {
            Refresh(() => _sortedItemsProvider.Sort(sortMemberPath, sortDirection));
        }

        public void ReloadPage()
        {
            ReloadPageInBackground();
        }

        /// <summary>
        /// Reads any page at the current page size from the sorted items on the calling thread,
        /// leaving the visible page and counters untouched. On failure the error presenter shows
        /// the exception and an empty list is returned.
        /// </summary>
        public List<TIncidentViewModel> GetPageContentWithoutPaneRefresh(int pageNumber)
        {
            return ExceptionHandling.CriticalExceptionSafeHandle
                (
                    () => GetPageContent(pageNumber, PageNavigator.ActualPageSize).ToList(),
                    exception =>
                        {
                            _errorPresenter.PresentError(exception);
                            return new List<TIncidentViewModel>();
                        }
                );
        }

        void ILoader.Load()
        {
            // Unlike Refresh, this runs on the caller's thread and has no error handling of its
            // own.
            BackgroundReloadPage(GetPage());
        }

        private void ReloadPageInBackground()
        {
            // Queues a reload with no filter or sort change first.
            Refresh(Actions.DoNothing);
        }

        private void ReloadPageInBackgroundOnPageSizeChanged()
        {
            // Reloads only when the shown page no longer fits. With 50 visible items, a new size
            // of 20 triggers a reload, but growing the size does not.
            if (_visibleItems.Count > PageNavigator.ActualPageSize)
            {
                ReloadPageInBackground();
            }
        }

        private void Refresh(Action refreshAction)
        {
            // The page is captured inside the job, after the filter or sort has run. It therefore
            // reflects the navigator when the job executes, not when the call was made.
            _remoteCallExecuter.Add(() =>
                {
                    refreshAction();
                    BackgroundReloadPageWithErrorHandling(GetPage());
                });
        }

        private Page GetPage()
        {
            return new Page {PageNumber = PageNavigator.CurrentPage, PageSize = PageNavigator.ActualPageSize};
        }

        private void BackgroundReloadPage(Page page)
        {
            // All counters and the page items are read here on the background thread and passed as
            // values, so the UI callback does no remote work.
            uint maxIncidentId = _incidentsCounters.MaxIncidentId;
            TIncidentViewModel[] items = GetPageContent(page.PageNumber, page.PageSize).ToArray();
            uint totalItemsCount = _incidentsCounters.TotalIncidentsCount;
            uint openedItemsCount = _incidentsCounters.OpenedIncidentsCount;
            // The sorted list's count serves as the filtered count shown by the navigator.
            int sortedItemsCount = _sortedItemsProvider.SortedItems.Count;
            _uiExecuter.Await(() => OnPageContentArrived(items, totalItemsCount, openedItemsCount, sortedItemsCount, maxIncidentId));
        }

        private void BackgroundReloadPageWithErrorHandling(Page page)
        {
            ExceptionHandling.CriticalExceptionSafeHandle(() => BackgroundReloadPage(page), exception => _errorPresenter.PresentError(exception));
        }

        private IEnumerable<TIncidentViewModel> GetPageContent(int pageNumber, int pageSize)
        {
            // Passes pageNumber - 1, so page 1 is given to Take as 0.
            return _sortedItemsProvider.SortedItems.Take(pageNumber - 1, pageSize, 1);
        }

        private void OnPageContentArrived(IEnumerable<TIncidentViewModel> currentPageContent, uint totalCount,
                                          uint openedItemsCount, int filteredItemsCount, uint maxIncidentId)
        {
            // Trims to the page size in effect now, since it may have shrunk after the page was
            // captured. With 50 fetched items and a size now of 20, only 20 are shown.
            _visibleItems.ReplaceContentWith(currentPageContent.Take(PageNavigator.ActualPageSize).ToArray());
            PageNavigator.ItemCount = filteredItemsCount;
            // The int count is cast to uint for the counts struct; a list count is never negative.
            _incidentCountsChanged(new DlpIncidentCounts(totalCount, openedItemsCount, (uint) filteredItemsCount,
                                                         maxIncidentId));

            // Publishes the incidents behind the items now visible, after the collection has been
            // replaced.
            _reactiveEventPublisher.Publish(AsyncPageableViewModelEvents.ViewModelRefreshed,
                                            VisibleItemsCollection.Select(viewModel => viewModel.DlpIncident)
                                                                  .ToArray());
        }

        private void SubscribePageNavigatorEvents()
        {
            PageNavigator.ActualPageSizeChanged += ReloadPageInBackgroundOnPageSizeChanged;
            PageNavigator.CurrentPageChanged += ReloadPageInBackground;
        }

        /// <summary>
        /// Snapshot of the page position taken when a reload starts.
        /// </summary>
        private sealed class Page
        {
            public int PageNumber { get; set; }

            public int PageSize { get; set; }
        }
    }
}
