using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// A collection whose content is replaced by reshaping the items it holds: the items already shown
    /// take on the data of the new ones, so bound rows and their containers are kept; only the count
    /// difference is added or removed.
    /// </summary>
    public sealed class ShapeShiftedObservableCollection<T> : ObservableCollection<T>, IObservableEnumerable
        where T : IShapeShifter<T>
    {
        private Action _itemsChanged = Enterprise.Common.Actions.DoNothing;

        public event Action ItemsChanged
        {
            add { _itemsChanged += value; }
            remove { _itemsChanged -= value; }
        }

        public void ReplaceContentWith(IList<T> items)
        {
            while (Count > items.Count)
            {
                RemoveAt(Count - 1);
            }

            for (int index = 0; index < items.Count; index++)
            {
                if (index < Count)
                {
                    this[index].TakeShape(items[index]);
                }
                else
                {
                    Add(items[index]);
                }
            }

            _itemsChanged();
        }
    }
}
