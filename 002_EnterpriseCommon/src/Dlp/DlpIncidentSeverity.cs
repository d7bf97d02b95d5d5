using Enterprise.Common.Localizing;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// The severity that a DLP policy gives its incidents: high or low.
    /// </summary>
    public enum DlpIncidentSeverity
    {
        [LocalizationId("DlpIncident_Severity_High")]
        High,

        [LocalizationId("DlpIncident_Severity_Low")]
        Low
    }
}
