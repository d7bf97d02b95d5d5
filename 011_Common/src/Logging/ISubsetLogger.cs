/*
 * Logs an untyped subset's content at the given EventSeverity.
 */
using Enterprise.Common.Logging;

namespace Common.Logging
{
    public interface ISubsetLogger
    {
        void LogSubsetContent(EventSeverity severity, object subset);
    }
}
