/*
 * Adds the product's incident context menu to the filters view model. Filter building and filter
 * serialization stay in the base class.
 */
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Controls.CommandFlatComboButton;
using Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters;
using Renvilia.Dlp.Incidents;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// The filters of the product's incidents list; an incident's context menu shows the incidents of its category or
    /// of its policy.
    /// </summary>
    public sealed class RenviliaDlpIncidentsFiltersViewModel : DlpIncidentsFiltersViewModel<DlpIncident>
    {
        public RenviliaDlpIncidentsFiltersViewModel(IFilterExpressionFactory filterExpressionFactory, IFiltersSerializer filtersSerializer, IResourceProvider resourceProvider)
            : base(filterExpressionFactory, filtersSerializer, resourceProvider)
        {
        }

        /// <summary>
        /// Builds two items on each call: the base's by-category item and a by-policy item. The
        /// lambda captures selectedIncident, so the policy name is read when the command runs, not
        /// when the menu is built.
        /// </summary>
        public override MenuItemViewModel[] GetContextMenuCommands(DlpIncident selectedIncident)
        {
            return new[]
            {
                GetByCategoryFilterItemViewModel(selectedIncident),
                new MenuItemViewModel(ResourceProvider.GetString_DlpIncidentsDefaultFilters_ByThisPolicy(), new CommandSkeleton(() => FilterByPolicy(selectedIncident.PolicyName)))
            };
        }
    }
}
