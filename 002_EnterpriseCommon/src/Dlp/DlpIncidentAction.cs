using Enterprise.Common.Localizing;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// What was done with the object of a DLP incident: let through, the policies it broke being non-blocking
    /// ("recommended action"), or blocked by a blocking policy.
    /// </summary>
    public enum DlpIncidentAction
    {
        [LocalizationId("DlpIncident_Action_Skipped")]
        Skipped,

        [LocalizationId("DlpIncident_Action_Blocked")]
        Blocked
    }
}
