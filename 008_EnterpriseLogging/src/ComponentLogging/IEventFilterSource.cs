/*
 * Looks up the event ID filter for a listener by its identifier.
 */
namespace Enterprise.Logging.ComponentLogging
{
    public interface IEventFilterSource
    {
        IEventByIdFilter GetEventFilter(string listenerId);
    }
}
