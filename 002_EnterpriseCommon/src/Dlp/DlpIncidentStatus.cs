/*
 * Lists incident statuses. Each member is tagged with the resource key of its display text, and
 * the enum names DlpIncidentStatusLocalizer as the type that localizes it.
 */
using Enterprise.Common.Localizing;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Where a DLP incident stands in its investigation.
    /// </summary>
    [EnumLocalizerType(typeof(DlpIncidentStatusLocalizer))]
    public enum DlpIncidentStatus
    {
        [LocalizationId("DlpIncidents_Status_New")]
        New,

        [LocalizationId("DlpIncidents_Status_InProgress")]
        InProgress,

        [LocalizationId("DlpIncidents_Status_FalsePositive")]
        FalsePositive,

        /// <summary>
        /// Member and key names differ here: InvalidIncident uses NotAnIncident.
        /// </summary>
        [LocalizationId("DlpIncidents_Status_NotAnIncident")]
        InvalidIncident,

        [LocalizationId("DlpIncidents_Status_ResolvedIssue")]
        Resolved,

        [LocalizationId("DlpIncidents_Status_ClosedByOtherReason")]
        Closed
    }
}
