/*
 * Names the two log-handling outcomes: archived or removed.
 */
namespace Enterprise.Logging
{
    public enum LogsHandlingEvents
    {
        LogsArchived,
        LogsRemoved
    }
}
