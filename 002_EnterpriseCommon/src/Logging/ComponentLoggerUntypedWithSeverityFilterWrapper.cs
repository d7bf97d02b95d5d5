/*
 * Filters an untyped wrapped logger by severity. Severity-based writes reach the base wrapper only
 * at or above the minimum, which defaults to Error. Writes keyed by event type T are discarded
 * whatever their type.
 */
namespace Enterprise.Common.Logging
{
    public sealed class ComponentLoggerUntypedWithSeverityFilterWrapper<T> : ComponentLoggerUntypedWrapper<T> where T : struct
    {
        private readonly EventSeverity _minimumLoggingEventSeverity;

        public ComponentLoggerUntypedWithSeverityFilterWrapper(IComponentLogger wrappedLogger, EventSeverity minimumLoggingEventSeverity = EventSeverity.Error)
            : base(wrappedLogger, minimumLoggingEventSeverity)
        {
            _minimumLoggingEventSeverity = minimumLoggingEventSeverity;
        }

        public override void Write(string eventMessage, T eventType)
        {
        }

        public override void Write(EventSeverity severity, string eventMessage)
        {
            if (severity.IsSeverityHigherOrEqual(_minimumLoggingEventSeverity))
            {
                base.Write(severity, eventMessage);
            }
        }
    }
}
