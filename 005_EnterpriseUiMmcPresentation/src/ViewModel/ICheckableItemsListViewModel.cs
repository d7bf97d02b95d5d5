using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// A list of items that the user checks or unchecks.
    /// </summary>
    public interface ICheckableItemsListViewModel
    {
        IEnumerable<CheckableItemViewModel> Items { get; }
    }
}
