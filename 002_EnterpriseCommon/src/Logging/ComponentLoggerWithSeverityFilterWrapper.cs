/*
 * Decorates an IComponentLogger so that only messages whose severity is at least the minimum reach
 * the wrapped logger. The minimum defaults to Error, so anything below Error is dropped.
 */
namespace Enterprise.Common.Logging
{   
    public sealed class ComponentLoggerWithSeverityFilterWrapper : IComponentLogger
    {
        private readonly IComponentLogger _wrappedLogger;
        private readonly EventSeverity _minimumLoggingEventSeverity;

        public ComponentLoggerWithSeverityFilterWrapper(IComponentLogger wrappedLogger, EventSeverity minimumLoggingEventSeverity = EventSeverity.Error)
        {
            _wrappedLogger = wrappedLogger;
            _minimumLoggingEventSeverity = minimumLoggingEventSeverity;
        }
        
        public void Write(EventSeverity severity, string eventMessage)
        {
            // Equal severity passes: an Error message with an Error minimum is written.
            if (severity.IsSeverityHigherOrEqual(_minimumLoggingEventSeverity))
            {
                _wrappedLogger.Write(severity, eventMessage);
            }
        }
    }
}
