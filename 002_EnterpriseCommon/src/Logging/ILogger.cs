namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Writes messages with their severity, category and event id.
    /// </summary>
    public interface ILogger
    {
        void Write(string message, EventSeverity eventType, string category, int eventId);
    }
}
