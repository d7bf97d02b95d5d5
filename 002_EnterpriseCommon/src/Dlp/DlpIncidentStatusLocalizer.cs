/*
 * Builds the table of display names for DlpIncidentStatus from the resource provider, one entry
 * per member, through the typed accessors whose keys match the members' LocalizationId attributes.
 */
using System.Collections.Generic;
using Enterprise.Common.Localizing;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// The display names of the incident statuses, those that the incidents list shows.
    /// </summary>
    public sealed class DlpIncidentStatusLocalizer : EnumLocalizer<DlpIncidentStatus>
    {
        public override IDictionary<DlpIncidentStatus, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
        {
            // Makes a new dictionary on each call. A member added to the enum but not here has no
            // entry, and the initializer throws on a repeated key.
            return new Dictionary<DlpIncidentStatus, string>
            {
                { DlpIncidentStatus.New, resourceProvider.GetString_DlpIncidents_Status_New() },
                { DlpIncidentStatus.InProgress, resourceProvider.GetString_DlpIncidents_Status_InProgress() },
                { DlpIncidentStatus.FalsePositive, resourceProvider.GetString_DlpIncidents_Status_FalsePositive() },
                { DlpIncidentStatus.InvalidIncident, resourceProvider.GetString_DlpIncidents_Status_NotAnIncident() },
                { DlpIncidentStatus.Resolved, resourceProvider.GetString_DlpIncidents_Status_ResolvedIssue() },
                { DlpIncidentStatus.Closed, resourceProvider.GetString_DlpIncidents_Status_ClosedByOtherReason() },
            };
        }
    }
}
