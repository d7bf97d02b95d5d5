/*
 * Maps each incident status filter operation to a localized display string read through the given
 * resource provider. Closed and Opened use filter-operation strings. The six specific statuses
 * (New, InProgress, ResolvedIssue, FalsePositive, NotAnIncident and ClosedByOtherReason) reuse the
 * strings named for incident statuses.
 */
using System.Collections.Generic;
using Enterprise.Common.Localizing;

namespace Enterprise.Configuration.Subsets.Ui.Mmc.Filters
{
	public class IncidentStatusFilterOperationsLocalizer :
		EnumLocalizer<IncidentStatusFilterOperations>
	{
		#region EnumLocalizer<IncidentStatusFilterOperations> implementation

		public override IDictionary<IncidentStatusFilterOperations, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
		{
			// The collection initializer calls Add for each entry, so listing a key twice would
			// throw ArgumentException when the dictionary is built. Every call builds a new
			// dictionary and reads all eight strings again.
			return new Dictionary<IncidentStatusFilterOperations, string>
					 {
						 {IncidentStatusFilterOperations.Closed, EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidentFilterOperation_Closed(resourceProvider)},
						 {IncidentStatusFilterOperations.Opened, EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidentFilterOperation_Opened(resourceProvider)},
						 {IncidentStatusFilterOperations.New, EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidents_Status_New(resourceProvider)},
						 {IncidentStatusFilterOperations.InProgress,EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidents_Status_InProgress(resourceProvider)},
						 {IncidentStatusFilterOperations.ResolvedIssue, EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidents_Status_ResolvedIssue(resourceProvider)},
						 {IncidentStatusFilterOperations.FalsePositive, EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidents_Status_FalsePositive(resourceProvider)},
						 {IncidentStatusFilterOperations.NotAnIncident, EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidents_Status_NotAnIncident(resourceProvider)},
						 {IncidentStatusFilterOperations.ClosedByOtherReason, EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidents_Status_ClosedByOtherReason(resourceProvider)},
					 };
		}

		#endregion EnumLocalizer<IncidentStatusFilterOperations> implementation
	}
}
