/*
 * Returns grouping settings for an event ID, including whether grouping is enabled and its period.
 */
namespace Enterprise.Logging.ComponentLogging
{
    public interface IGroupingInfoProvider
    {
        GroupingInfo GetGroupingInfoForEventId(int eventId);
    }
}
