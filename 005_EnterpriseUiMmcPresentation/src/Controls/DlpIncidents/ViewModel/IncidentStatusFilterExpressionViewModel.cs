/*
 * Turns the choice in an incident status filter into a metadata store filtering expression. The
 * selectable values come from IncidentStatusFilterOperations, the type handed to the enumeration
 * filter base. Opened and Closed each map to a group of statuses defined in
 * DlpIncidentStatusExtensions; every other operation maps to a single DlpIncidentStatus.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
	using Enterprise.Backup.MetadataStore.MetadataFiltering;
	using Enterprise.Common;
	using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;
	using Enterprise.Scanning.Dlp.Incidents;
	using Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters;

	public sealed class IncidentStatusFilterExpressionViewModel : EnumerationFilterExpressionViewModel
	{
		public IncidentStatusFilterExpressionViewModel()
			: base(typeof(IncidentStatusFilterOperations), false)
		{
		}

		public override MetadataFilteringExpression CreateFilteringExpression()
		{
			// The cast assumes Value holds an IncidentStatusFilterOperations, matching the enum
			// type passed to the base constructor.
			var value = (IncidentStatusFilterOperations)Value;
			MetadataFilteringExpression returnValue;
			switch (value)
			{
				case IncidentStatusFilterOperations.Opened:
					returnValue = DlpIncidentFilters.AnyOfStatuses(Enterprise.Common.Dlp.DlpIncidentStatusExtensions.Opened);
					break;
				case IncidentStatusFilterOperations.Closed:
					returnValue = DlpIncidentFilters.AnyOfStatuses(Enterprise.Common.Dlp.DlpIncidentStatusExtensions.Closed);
					break;
				// The remaining operations each match exactly one DlpIncidentStatus. A new operation
				// needs its own case here, or choosing it throws.
				case IncidentStatusFilterOperations.New:
					returnValue = DlpIncidentFilters.ByStatus(Enterprise.Common.Dlp.DlpIncidentStatus.New);
					break;
				case IncidentStatusFilterOperations.InProgress:
					returnValue = DlpIncidentFilters.ByStatus(Enterprise.Common.Dlp.DlpIncidentStatus.InProgress);
					break;
				case IncidentStatusFilterOperations.ResolvedIssue:
					returnValue = DlpIncidentFilters.ByStatus(Enterprise.Common.Dlp.DlpIncidentStatus.Resolved);
					break;
				case IncidentStatusFilterOperations.FalsePositive:
					returnValue = DlpIncidentFilters.ByStatus(Enterprise.Common.Dlp.DlpIncidentStatus.FalsePositive);
					break;
				case IncidentStatusFilterOperations.NotAnIncident:
					// Operation names and status names differ here: NotAnIncident selects
					// InvalidIncident. Below, ClosedByOtherReason selects only the single Closed
					// status, not the Closed group used by the Closed operation.
					returnValue = DlpIncidentFilters.ByStatus(Enterprise.Common.Dlp.DlpIncidentStatus.InvalidIncident);
					break;
				case IncidentStatusFilterOperations.ClosedByOtherReason:
					returnValue = DlpIncidentFilters.ByStatus(Enterprise.Common.Dlp.DlpIncidentStatus.Closed);
					break;
				default:
					throw new InvalidEnumValueException(value);
			}
			return returnValue;
		}
	}
}
