/*
 * Builds one checkable row per caption and id pair and keeps a shared collection of ids in step
 * with the rows. A row starts checked when its id is already in the collection, and checking or
 * unchecking it adds or removes that id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Enterprise.Ui.Mmc.Presentation.Model;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// A checkable list of items that keeps the identifiers of the checked ones in the given collection.
    /// </summary>
    public sealed class CheckableItemsListViewModel<T> : ViewModelBase, ICheckableItemsListViewModel
    {
        private readonly List<CheckableItemViewModel> _items;

        public CheckableItemsListViewModel(IEnumerable<ICaptionIdPair<T>> items, ObservableCollection<T> checkedIds)
        {
            // The rows are built once and eagerly, so later changes made to checkedIds from
            // elsewhere do not reach IsChecked.
            _items = items.Select(item => new CheckableItemViewModel(item.Caption, checkedIds.Contains(item.Id), isChecked =>
            {
                if (isChecked)
                {
                    checkedIds.Add(item.Id);
                }
                else
                {
                    checkedIds.Remove(item.Id);
                }
            })).ToList();
        }

        public IEnumerable<CheckableItemViewModel> Items
        {
            get { return _items; }
        }
    }
}
