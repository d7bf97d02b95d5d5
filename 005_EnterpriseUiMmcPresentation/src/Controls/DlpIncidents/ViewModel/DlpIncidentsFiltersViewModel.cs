/*
 * Base view model for DLP incident filters that adds quick "filter by this value" actions. A
 * derived class builds the context menu for a selected incident. The category item built here and
 * FilterByPolicy both call ReplaceCurrentFiltersWithTextFilter. That method turns a property
 * expression into a field name, builds an "Is" text filter for the value and passes it on.
 * ReplaceCurrentFiltersWithFilters then pairs each entry with the factory descriptor of the same
 * field name, replaces the whole filter list and applies the result at once.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;

using Enterprise.Ui.Mmc.Presentation.Controls.CommandFlatComboButton;
using Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters;
using Enterprise.Ui.Mmc.Presentation.Commands;

using Enterprise.Common.Dlp;
using Enterprise.Common.Helpers;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
	public abstract class DlpIncidentsFiltersViewModel<TDlpIncident>: FiltersViewModel where TDlpIncident: DlpIncidentBase
	{
		private readonly IFilterExpressionFactory _filterExpressionFactory;

		protected DlpIncidentsFiltersViewModel(IFilterExpressionFactory filterExpressionFactory, IFiltersSerializer filtersSerializer, IResourceProvider resourceProvider)
			: base(filterExpressionFactory, filtersSerializer)
		{
			_filterExpressionFactory = filterExpressionFactory;
			ResourceProvider = resourceProvider;
		}

		protected MenuItemViewModel GetByCategoryFilterItemViewModel(TDlpIncident selectedIncident)
		{
			// The lambda captures selectedIncident, so its CategoryName is read when the command
			// runs, not when the menu item is created.
			return new MenuItemViewModel(ResourceProvider.GetString_DlpIncidentsDefaultFilters_ByThisCategory(), new CommandSkeleton(() => FilterByCategory(selectedIncident.CategoryName)));
		}

		public abstract MenuItemViewModel[] GetContextMenuCommands(TDlpIncident selectedIncident);

		protected IResourceProvider ResourceProvider { get; private set; }

		protected void FilterByPolicy(string policyName)
		{
			ReplaceCurrentFiltersWithTextFilter(policyName, (TDlpIncident incident) => incident.PolicyName);
		}

		private void FilterByCategory(string categoryName)
		{
			ReplaceCurrentFiltersWithTextFilter(categoryName, (TDlpIncident incident) => incident.CategoryName);
		}

		protected void ReplaceCurrentFiltersWithFilters(Dictionary<string, FilterExpressionViewModelBase> filters)
		{
            // Single throws when no descriptor, or more than one, has the key's field name. Every
            // dictionary key must therefore match exactly one descriptor.
            var filterItems = filters.Select(filter => new FilterItemViewModel(_filterExpressionFactory.FilterDescriptors.Single(descriptor => descriptor.FieldName == filter.Key), filter.Value, RemoveItem, _filterExpressionFactory));
			ReplaceFiltersWithRange(filterItems);
			// Filters are applied right after the replacement, so the user does not have to apply
			// them as a separate step.
			ApplyFilters();
		}
		protected void ReplaceCurrentFiltersWithTextFilter(string value, Expression<System.Func<TDlpIncident, string>> fieldNameExtractor)
		{
			string fieldName = PropertyInfoExtractor<TDlpIncident>.GetName(fieldNameExtractor);
			ReplaceCurrentFiltersWithFilters(new Dictionary<string, FilterExpressionViewModelBase> { { fieldName, CreateTextFilterExpressionViewModel(value, fieldName) } });
		}

		protected TextFilterExpressionViewModel CreateTextFilterExpressionViewModel(string value, string fieldName)
		{
			// The filter matches the whole value with the Is operation, not a partial text match.
			return new TextFilterExpressionViewModel(ResourceProvider, false)
				{
					FieldName = fieldName,
					Operations = Configuration.Subsets.Ui.Mmc.Filters.TextFilterExpressionOperations.Is,
					Value = value
				};
		}		
	}
}
