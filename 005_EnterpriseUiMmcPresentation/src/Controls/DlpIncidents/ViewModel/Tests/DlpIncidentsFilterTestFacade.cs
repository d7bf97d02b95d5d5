/*
 * Drives a FiltersViewModel the way a user would, so tests can build incident filters through the
 * UI logic. Each Add method runs the add command, picks a field on the newest row, then casts that
 * row's expression view model to the type the field should produce and sets its operation and
 * value. Because the field lookup and the cast both read the last row, the add command must run
 * first. ApplyFilter runs the apply command, and ResetState removes every row.
 */
using System;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.AutoTests;
using Enterprise.Common.Collections;
using Enterprise.Common.Dlp;
using Enterprise.Common.Helpers;
using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;
using Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
    public sealed class DlpIncidentsFilterTestFacade : IDlpIncidentsFilterTestFacade, IStatefulTestFacade
    {
        /// <summary>
        /// Every method works on this one view model, so the rows added by one call stay until they
        /// are removed or cleared.
        /// </summary>
        private readonly FiltersViewModel _filtersViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="DlpIncidentsFilterTestFacade"/> class.
        /// </summary>
        public DlpIncidentsFilterTestFacade(FiltersViewModel filtersViewModel)
        {
            _filtersViewModel = filtersViewModel;
        }

        public void AddTextFilter(string fieldName, TextFilterExpressionOperations textFilterExpressionOperations, string filterValue)
        {
            _filtersViewModel.AddFilterCommand.Execute();
            // Last() is the row the add command just appended; the field is looked up among that
            // row's own choices.
            _filtersViewModel.FilterItems.Last().SelectedFilter = GetFilterExpressionDescriptorByFieldName(fieldName);
            // Choosing the field gives the row a new expression view model, so it is read after.
            var model = (TextFilterExpressionViewModel)_filtersViewModel.FilterItems.Last().ExpressionViewModel;
            model.Operations = textFilterExpressionOperations;
            model.Value = filterValue;
        }

        public void AddDateTimeFilterByRange(string fieldName, DateTime from, DateTime to)
        {
            _filtersViewModel.AddFilterCommand.Execute();
            _filtersViewModel.FilterItems.Last().SelectedFilter = GetFilterExpressionDescriptorByFieldName(fieldName);
            var model = (DateTimeFilterExpressionViewModel)_filtersViewModel.FilterItems.Last().ExpressionViewModel;
            model.Operations = DateTimeFilterOperations.Range;
            // Only the day is kept: a value at 15:30 becomes midnight of that same day, for both
            // bounds.
            model.From = from.Date;
            model.To = to.Date;
        }

        public void AddDateTimeFilter(string fieldName, DateTimeFilterOperations dateTimeFilterOperations, DateTime value)
        {
            // Range is rejected here because it needs two bounds; such filters go through
            // AddDateTimeFilterByRange instead.
            Guard.CheckFalse(dateTimeFilterOperations == DateTimeFilterOperations.Range, "dateTimeFilterOperations == DateTimeFilterOperations.Range");
            _filtersViewModel.AddFilterCommand.Execute();
            _filtersViewModel.FilterItems.Last().SelectedFilter = GetFilterExpressionDescriptorByFieldName(fieldName);
            var model = (DateTimeFilterExpressionViewModel)_filtersViewModel.FilterItems.Last().ExpressionViewModel;
            model.Operations = dateTimeFilterOperations;
            model.Value = value.Date;
        }

        public void AddStatusFilter(IncidentStatusFilterOperations filterValue)
        {
            _filtersViewModel.AddFilterCommand.Execute();
            // The row must offer exactly one field named "Status", otherwise the lookup throws.
            _filtersViewModel.FilterItems.Last().SelectedFilter = GetFilterExpressionDescriptorByFieldName("Status");
            var model = (IncidentStatusFilterExpressionViewModel)_filtersViewModel.FilterItems.Last().ExpressionViewModel;
            model.Value = filterValue;
        }

        public void AddActionFilter(DlpIncidentAction filterValue)
        {
            _filtersViewModel.AddFilterCommand.Execute();
            _filtersViewModel.FilterItems.Last().SelectedFilter = GetFilterExpressionDescriptorByFieldName("Action");
            var model = (EnumerationFilterExpressionViewModel)_filtersViewModel.FilterItems.Last().ExpressionViewModel;
            model.Value = filterValue;
        }

        public void ResetState()
        {
            ClearAllFilters();
        }

        public void ApplyFilter()
        {
            _filtersViewModel.ApplyFiltersCommand.Execute();
        }

        public void ClearAllFilters()
        {
            // The rows are copied to an array first because each Remove takes its item out of
            // FilterItems while the loop is still running.
            _filtersViewModel.FilterItems.ToArray().ForEach(item => item.Remove.Execute());
        }

        private FilterExpressionDescriptor GetFilterExpressionDescriptorByFieldName(string fieldName)
        {
            // Single throws when no descriptor or more than one has this field name.
            return _filtersViewModel.FilterItems.Last().FilterNames.Single(f => f.FieldName == fieldName);
        }
    }
}
