/*
 * Notification outcomes for logging: two generic events come first, then sent-notification and
 * written-event members for outdated bases and four license conditions. The values are implicit
 * from 0, so inserting a member shifts every later value.
 */
namespace Common.Notifications
{
    public enum NotificationEvents
    {
        EmailWasSent,

        EventWasWrittenToEventLog,

        BasesOutdatedNotificationWasSent,

        LicenseExpirationNotificationWasSent,

        LicenseOutdatedNotificationWasSent,

        LicenseNotInstalledNotificationWasSent,

        LicenseBlacklistedNotificationWasSent,

        BasesOutdatedEventWasWritten,

        LicenseExpirationEventWasWritten,

        LicenseOutdatedEventWasWritten,

        LicenseNotInstalledEventWasWritten,

        LicenseBlacklistedEventWasWritten,
    }
}
