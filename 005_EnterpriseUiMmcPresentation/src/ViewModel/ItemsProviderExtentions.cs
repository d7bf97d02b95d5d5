using System;
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    public static class ItemsProviderExtentions
    {
        public static IEnumerable<T> TakeAll<T>(this IItemsProvider<T> itemsProvider)
        {
            // Count pages of one item each, starting at page 0, so every item is returned;
            // with Count 0 nothing is returned.
            return itemsProvider.Take(0, 1, itemsProvider.Count);
        }
    }
}
