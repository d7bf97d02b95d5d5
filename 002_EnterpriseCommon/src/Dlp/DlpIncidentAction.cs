namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// What was done with the object of a DLP incident; the copy names none of its members.
    /// </summary>
    public enum DlpIncidentAction
    {
    }
}
