/*
 * Shows one page of a sorted item source. The constructor subscribes to source changes through a
 * weak action and loads the first page at once. Each source change pushes the new item count into
 * the page navigator and reloads. Changes to the navigator's page or page size also reload the
 * visible slice. The visible items are replaced as a whole in one shape-shifted observable
 * collection, which both exposed item properties return.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Enterprise.Common;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    public sealed class PageableViewModel<TItem> : ViewModelBase, IPageableViewModel<TItem>, IPageableViewModel
        where TItem : IShapeShifter<TItem>
    {
        private readonly PageNavigatorViewModel _pageNavigator;
        private readonly ISortedItemsProvider<TItem> _sortedItemsProvider;
        private readonly ShapeShiftedObservableCollection<TItem> _visibleItems = new ShapeShiftedObservableCollection<TItem>();

        public PageableViewModel(PageNavigatorViewModel pageNavigator, ISortedItemsProvider<TItem> sortedItemsProvider)
        {
            _pageNavigator = pageNavigator;
            _sortedItemsProvider = sortedItemsProvider;

            sortedItemsProvider.SortedItems.Changed += Weak.Action(OnItemsChanged);

            OnItemsChanged();
        }

        public PageNavigatorViewModel PageNavigator
        {
            get { return _pageNavigator; }
        }

        public IObservableEnumerable VisibleItems
        {
            get { return _visibleItems; }
        }

        public System.Collections.Generic.IEnumerable<TItem> VisibleItemsCollection
        {
            get { return _visibleItems; }
        }

        public void Sort(string sortMemberPath, ListSortDirection sortDirection)
        {
            _sortedItemsProvider.Sort(sortMemberPath, sortDirection);
        }

        public void ReloadPage()
        {
            // CurrentPage is treated as one-based here, so page 1 passes 0 to Take together with
            // the navigator's actual page size.
            var items = _sortedItemsProvider.SortedItems.Take(PageNavigator.CurrentPage - 1, PageNavigator.ActualPageSize, 1).ToArray();
            _visibleItems.ReplaceContentWith(items);
        }

        private void OnItemsChanged()
        {
            // The navigator handlers are detached while ItemCount is set, so any page or size
            // change event that the setter raises does not trigger a reload of its own. The
            // explicit ReloadPage afterwards then reloads once with the final state. Detaching
            // before attaching also keeps exactly one subscription per event across repeated
            // changes.
            UnsubscribePageNavigatorEvents();
            PageNavigator.ItemCount = _sortedItemsProvider.SortedItems.Count;
            SubscribePageNavigatorEvents();
            ReloadPage();
        }

        private void UnsubscribePageNavigatorEvents()
        {
            PageNavigator.ActualPageSizeChanged -= ReloadPage;
            PageNavigator.CurrentPageChanged -= ReloadPage;
        }

        private void SubscribePageNavigatorEvents()
        {
            PageNavigator.ActualPageSizeChanged += ReloadPage;
            PageNavigator.CurrentPageChanged += ReloadPage;
        }
    }
}
