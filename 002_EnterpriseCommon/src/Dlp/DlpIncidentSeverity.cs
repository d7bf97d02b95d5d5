namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// The severity that a DLP policy gives its incidents; the copy names none of its members.
    /// </summary>
    public enum DlpIncidentSeverity
    {
    }
}
