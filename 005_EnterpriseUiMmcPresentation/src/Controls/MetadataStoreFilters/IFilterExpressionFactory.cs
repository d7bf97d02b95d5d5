namespace Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters
{
    /// <summary>
    /// The fields that can be filtered and the editor of a criterion on each.
    /// </summary>
    public interface IFilterExpressionFactory
    {
        FilterExpressionDescriptor DefaultFilterDescriptor { get; }

        FilterExpressionDescriptor[] FilterDescriptors { get; }

        FilterExpressionViewModelBase CreateFilterExpressionViewModel(FilterExpressionDescriptor filterDescriptor);
    }
}
