/*
 * Incident status choices for a filter, localized through the named localizer type.
 */
using Enterprise.Common.Localizing;

namespace Enterprise.Configuration.Subsets.Ui.Mmc.Filters
{
    [EnumLocalizerType(typeof(IncidentStatusFilterOperationsLocalizer))]
    public enum IncidentStatusFilterOperations
    {
        Opened, // 0
        Closed, // 1
        /// <summary>
        /// The numbering goes on from the two marked values, so New is 2 and ClosedByOtherReason is
        /// 7.
        /// </summary>
        New,
        InProgress,
        ResolvedIssue,
        FalsePositive,
        NotAnIncident,
        ClosedByOtherReason
    }
}
