using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters
{
    /// <summary>
    /// Saves the filter criteria of a list and loads them back.
    /// </summary>
    public interface IFiltersSerializer
    {
        void Serialize(IEnumerable<FiltersSerializingItem> filters);

        IEnumerable<FiltersSerializingItem> Deserialize();
    }
}
