/*
 * Decides from an event ID alone whether an event passes.
 */
namespace Enterprise.Logging.ComponentLogging
{
    public interface IEventByIdFilter
    {
        bool Allow(int eventId);
    }
}
