using Enterprise.Common.Localizing;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Where a DLP incident stands in its investigation.
    /// </summary>
    [EnumLocalizerType(typeof(DlpIncidentStatusLocalizer))]
    public enum DlpIncidentStatus
    {
        New,
        InProgress,
        FalsePositive,
        InvalidIncident,
        Resolved,
        Closed
    }
}
