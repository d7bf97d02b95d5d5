namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Severity of a logged event, from the most verbose to the most severe.
    /// </summary>
    public enum EventSeverity
    {
        Verbose,
        Information,
        Warning,
        Error,
        Critical
    }
}
