using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters
{
    /// <summary>
    /// The editor of one filter criterion on a field: makes its filtering expression, saves and loads its settings.
    /// </summary>
    public abstract class FilterExpressionViewModelBase : ViewModelBase
    {
        public string FieldName { get; set; }

        public abstract MetadataFilteringExpression CreateFilteringExpression();

        public abstract void SaveSettings(IFilterItemSettings settings);

        public abstract void LoadSettings(IFilterItemSettings settings);
    }
}
