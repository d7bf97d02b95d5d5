/*
 * Fills in the default filters subset. It adds one filter item on the incident Status field with
 * the Opened status operation to the blank instance that the base builder passes in.
 */
using Enterprise.Common;
using Enterprise.Common.Dlp;
using Enterprise.Common.Helpers;
using Enterprise.Configuration.DefaultValues;

namespace Enterprise.Configuration.Subsets.Ui.Mmc.Filters
{
	public sealed class DlpFiltersSubsetDefaultValuesProvider :
		SubsetBuilderBase<IDlpFiltersSubset>
	{
		public DlpFiltersSubsetDefaultValuesProvider(IObjectCreator objectCreator)
			: base(objectCreator)
		{
		}
		
		#region SubsetBuilderBase<IDlpFiltersSubset> member

		protected override void BuildCore(IDlpFiltersSubset blankInstance)
		{
			IDlpFilterItemSettings filterItem = this.SubsetCreator.CreateObject<IDlpFilterItemSettings>();

			// The name comes from a property expression rather than a literal, so it follows
			// Status if the property is renamed.
			string statusColumnName = PropertyInfoExtractor<DlpIncidentBase>.GetName(incident => incident.Status);

			filterItem.FieldName = statusColumnName;
			filterItem.EnumerationFilterValue = IncidentStatusFilterOperations.Opened.ToString();

			blankInstance.FilterItems.Add(filterItem);
		}

		#endregion SubsetBuilderBase<IDlpFiltersSubset> member
	}
}
