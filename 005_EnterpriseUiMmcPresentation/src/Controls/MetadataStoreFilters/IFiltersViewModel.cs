using System;
using System.Collections.ObjectModel;
using Enterprise.Backup.MetadataStore.MetadataFiltering;

namespace Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters
{
    /// <summary>
    /// The filter criteria of a list, and the filter they make once applied.
    /// </summary>
    public interface IFiltersViewModel
    {
        event Action<MetadataFilteringExpression> FiltersApplied;

        ObservableCollection<FilterItemViewModel> FilterItems { get; }

        MetadataFilteringExpression CreateFilteringExpression();
    }
}
