/*
 * Holds a full item set and a derived view that is filtered and then optionally sorted by a named
 * member, and exposes both as item providers. Each change to the source, the filter or the sort
 * settings rebuilds the derived view from scratch and replaces its contents, which fires that
 * provider's Changed event. Member values for sorting come from the function passed to the
 * constructor, looked up by the sort member path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Enterprise.Common;
using Enterprise.Common.Aop;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    public abstract class ItemsSourceViaFilterApplier<TItem> : ISortedItemsProvider<TItem>, IFilterApplier<TItem>
    {
        private string _sortMemberPath;
        private ListSortDirection _sortDirection;
        /// <summary>
        /// Starts as always-true, so before ApplyFilter every item passes.
        /// </summary>
        private Predicate<TItem> _filter = Functions.GetTrue;

        private readonly ItemsProvider<TItem> _allItems = new ItemsProvider<TItem>();
        private readonly ItemsProvider<TItem> _sortedItems = new ItemsProvider<TItem>();

        protected ItemsSourceViaFilterApplier(IEnumerable<TItem> items, Func<TItem, string, object> getMemberFunc)
        {
            _getMemberFunc = getMemberFunc;
            _allItems.ReplaceItems(items);

            // No sort path is set yet, so the first view is the filtered items in source order.
            UpdateFilteredAndSortedItems();
        }

        public IItemsProvider<TItem> AllItems
        {
            get { return _allItems; }
        }

        public IItemsProvider<TItem> SortedItems
        {
            get { return _sortedItems; }
        }

        public void Sort([NotEmpty] string sortMemberPath, ListSortDirection sortDirection)
        {
            _sortMemberPath = sortMemberPath;
            _sortDirection = sortDirection;

            UpdateFilteredAndSortedItems();
        }

        public void ApplyFilter(Predicate<TItem> filter)
        {
            AdvancedGuard.CheckValuesNotNull(new { filter });

            _filter = filter;

            UpdateFilteredAndSortedItems();
        }

        protected void Change(IEnumerable<TItem> items)
        {
            _allItems.ReplaceItems(items);

            UpdateFilteredAndSortedItems();
        }

        private void UpdateFilteredAndSortedItems()
        {
            IEnumerable<TItem> items = _allItems.TakeAll().Where(item => _filter(item));

            // With no sort path the filtered items keep their source order.
            if (String.IsNullOrEmpty(_sortMemberPath))
            {
                _sortedItems.ReplaceItems(items.ToList()); // to avoid another binding to updated collection
                return;
            }

            // A null member value is reported as an InvalidOperationException naming the item and
            // the member. It is thrown when ToList below runs the deferred ordering.
            Func<TItem, object> orderingFunc = item => Guard.GetNotNull(_getMemberFunc(item, _sortMemberPath),
                () => new InvalidOperationException(String.Format("{0} returns null value for {1} member.", item, _sortMemberPath)));

            switch (_sortDirection)
            {
                case ListSortDirection.Ascending:
                    items = items.OrderBy(orderingFunc);
                    break;
                case ListSortDirection.Descending:
                    items = items.OrderByDescending(orderingFunc);
                    break;
            }

            _sortedItems.ReplaceItems(items.ToList()); // to avoid another binding to updated collection
        }

        private readonly Func<TItem, string, object> _getMemberFunc;

        /// <summary>
        /// Minimal mutable item store: ReplaceItems swaps the stored sequence and then raises
        /// Changed, while Count and Take enumerate that sequence on each call.
        /// </summary>
        private sealed class ItemsProvider<T> : IItemsProvider<T>
        {
            private Action _changed = Actions.DoNothing;
            private IEnumerable<T> _items = Enumerable.Empty<T>();

            public event Action Changed
            {
                add
                {
                    Action initialChanged, modifiedChanged;
                    // Lock-free subscribe: the combined delegate is published only if _changed
                    // still holds the value that was read. Otherwise the loop retries with the
                    // newer value, so concurrent subscriptions are not lost.
                    do
                    {
                        initialChanged = _changed;
                        modifiedChanged = (Action)Delegate.Combine(initialChanged, value);
                    } while (Interlocked.CompareExchange(ref _changed, modifiedChanged, initialChanged) != initialChanged);
                }
                remove
                {
                    Action initialChanged, modifiedChanged;
                    do
                    {
                        initialChanged = _changed;
                        modifiedChanged = (Action)Delegate.Remove(initialChanged, value);
                    } while (Interlocked.CompareExchange(ref _changed, modifiedChanged, initialChanged) != initialChanged);
                }
            }

            public int Count
            {
                get { return _items.Count(); }
            }

            public IEnumerable<T> Take(int zeroBasedPageNumber, int pageSize, int pagesCount)
            {
                Guard.CheckTrue(zeroBasedPageNumber >= 0, "zeroBasedPageNumber");
                Guard.CheckTrue(pagesCount >= 0, "pagesCount");
                Guard.CheckTrue(pageSize >= 0, "pageSize");

                var firstItemToTake = zeroBasedPageNumber * pageSize;

                // Example: page 2, size 10 and 3 pages skips 20 items and returns up to 30, and a
                // page size of 0 returns nothing.
                return _items.Skip(firstItemToTake).Take(pagesCount * pageSize);
            }

            public void ReplaceItems(IEnumerable<T> items)
            {
                _items = items;
                _changed();
            }
        }    
    }
}
