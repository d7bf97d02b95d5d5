namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Where a DLP incident stands in its investigation.
    /// </summary>
    public enum DlpIncidentStatus
    {
        New,
        InProgress,
        Unconfirmed,
        ConfirmedViolation,
        FalsePositive,
        ForInvestigation,
        IgnoredInPractice,
        InvalidIncident,
        Resolved,
        Closed
    }
}
