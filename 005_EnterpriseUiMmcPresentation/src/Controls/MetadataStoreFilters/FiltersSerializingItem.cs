namespace Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters
{
    /// <summary>
    /// A filter criterion as saved and loaded: its field and its editor.
    /// </summary>
    public sealed class FiltersSerializingItem
    {
        public FiltersSerializingItem(FilterExpressionDescriptor descriptor, FilterExpressionViewModelBase viewModel)
        {
            Descriptor = descriptor;
            ViewModel = viewModel;
        }

        public FilterExpressionDescriptor Descriptor { get; private set; }

        public FilterExpressionViewModelBase ViewModel { get; private set; }
    }
}
