/*
 * Custom notification event set with a single common notification member.
 */
namespace Common.Logging
{
    public enum CustomNotificationEvents
    {
        CommonNotification,
    }
}
