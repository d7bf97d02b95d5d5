/*
 * Holds the ordered list of criterion rows, seeded from the serializer at construction, and
 * combines them into one filtering expression. Rows are added with the factory's default field and
 * removed through the callback each row was given. Applying serializes every row's field and
 * editor before raising FiltersApplied, so what was saved matches the filter announced.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters
{
    /// <summary>
    /// The filter criteria of a list, loaded from where they were saved. Applying them saves them and tells the
    /// filter they make: every criterion at once, or everything when there is none.
    /// </summary>
    public class FiltersViewModel : ViewModelBase, IFiltersViewModel
    {
        private readonly IFilterExpressionFactory _filterExpressionFactory;
        private readonly IFiltersSerializer _filtersSerializer;

        public FiltersViewModel(IFilterExpressionFactory filterExpressionFactory, IFiltersSerializer filtersSerializer)
        {
            _filterExpressionFactory = filterExpressionFactory;
            _filtersSerializer = filtersSerializer;
            // Saved rows come back in stored order, each with its own editor and the same
            // RemoveItem callback that new rows get.
            FilterItems = new ObservableCollection<FilterItemViewModel>(
                filtersSerializer.Deserialize().Select(item => new FilterItemViewModel(item.Descriptor, item.ViewModel, RemoveItem, filterExpressionFactory)));
            AddFilterCommand = new CommandSkeleton(AddFilter);
            ApplyFiltersCommand = new CommandSkeleton(ApplyFilters);
        }

        /// <summary>
        /// Starts with a handler, so raising it needs no null check even when nothing has
        /// subscribed.
        /// </summary>
        public event Action<MetadataFilteringExpression> FiltersApplied = Actions.DoNothing;

        public ObservableCollection<FilterItemViewModel> FilterItems { get; private set; }

        public CommandSkeleton AddFilterCommand { get; private set; }

        public CommandSkeleton ApplyFiltersCommand { get; private set; }

        public MetadataFilteringExpression CreateFilteringExpression()
        {
            if (!FilterItems.Any())
            {
                return new EverythingMatchExpression();
            }
            // Each row contributes exactly one sub-expression, in list order; two rows give an And
            // of two predicates.
            return new AndAggregatedExpression(FilterItems.Select(item => item.ExpressionViewModel.CreateFilteringExpression()).ToArray());
        }

        protected void ApplyFilters()
        {
            _filtersSerializer.Serialize(FilterItems.Select(item => new FiltersSerializingItem(item.SelectedFilter, item.ExpressionViewModel)).ToArray());
            FiltersApplied(CreateFilteringExpression());
        }

        protected void RemoveItem(FilterItemViewModel item)
        {
            FilterItems.Remove(item);
        }

        protected void ReplaceFiltersWithRange(IEnumerable<FilterItemViewModel> filterItems)
        {
            // Clears and then adds one by one, so observers get a reset followed by one add
            // notification per item.
            FilterItems.Clear();
            foreach (var filterItem in filterItems)
            {
                FilterItems.Add(filterItem);
            }
        }

        private void AddFilter()
        {
            // New rows always start on the factory's default field, with a fresh editor for it.
            var descriptor = _filterExpressionFactory.DefaultFilterDescriptor;
            FilterItems.Add(new FilterItemViewModel(descriptor, _filterExpressionFactory.CreateFilterExpressionViewModel(descriptor), RemoveItem, _filterExpressionFactory));
        }
    }
}
