namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Writes entries to the Windows event log.
    /// </summary>
    public interface IEventLogLogger
    {
        void Write(string message, EventSeverity severity, string category, int eventId);
    }
}
