/*
 * One row of the criteria list, pairing the chosen field descriptor with the editor view model for
 * that field. The factory both lists the fields offered and builds a fresh editor whenever the
 * selection changes. The row never removes itself: its Remove command hands the row to the
 * callback its owner supplied.
 */
using System;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters
{
    /// <summary>
    /// A row of the filter criteria: the field chosen among the factory's and the editor of the criterion on it;
    /// choosing another field gives a new editor.
    /// </summary>
    public sealed class FilterItemViewModel : ViewModelBase
    {
        private readonly IFilterExpressionFactory _filterExpressionFactory;
        private FilterExpressionDescriptor _selectedFilter;
        private FilterExpressionViewModelBase _expressionViewModel;

        public FilterItemViewModel(FilterExpressionDescriptor selectedFilter, FilterExpressionViewModelBase expressionViewModel,
            Action<FilterItemViewModel> remove, IFilterExpressionFactory filterExpressionFactory)
        {
            _filterExpressionFactory = filterExpressionFactory;
            _selectedFilter = selectedFilter;
            _expressionViewModel = expressionViewModel;
            Remove = new CommandSkeleton(() => remove(this));
        }

        public FilterExpressionDescriptor[] FilterNames
        {
            // Read from the factory on each access rather than cached.
            get { return _filterExpressionFactory.FilterDescriptors; }
        }

        public FilterExpressionDescriptor SelectedFilter
        {
            get { return _selectedFilter; }
            set
            {
                _selectedFilter = value;
                // The new editor replaces the old one outright, so whatever was entered for the
                // previous field is discarded. Listeners see ExpressionViewModel change before
                // SelectedFilter.
                ExpressionViewModel = _filterExpressionFactory.CreateFilterExpressionViewModel(value);
                InvokePropertyChanged(() => SelectedFilter);
            }
        }

        public FilterExpressionViewModelBase ExpressionViewModel
        {
            get { return _expressionViewModel; }
            private set
            {
                _expressionViewModel = value;
                InvokePropertyChanged(() => ExpressionViewModel);
            }
        }

        public CommandSkeleton Remove { get; private set; }
    }
}
