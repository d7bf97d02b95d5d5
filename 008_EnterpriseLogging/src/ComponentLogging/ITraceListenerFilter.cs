/*
 * Decides from severity and event ID whether a listener accepts an event.
 */
using Enterprise.Common.Logging;

namespace Enterprise.Logging.ComponentLogging
{
    public interface ITraceListenerFilter
    {
        bool Allow(EventSeverity eventSeverity, int eventId);
    }
}
