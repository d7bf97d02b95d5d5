/*
 * Warns of an approaching license expiry. The base task sends the notification when this condition
 * holds, and the warning threshold in days comes from a settings subset assigned through a
 * property after construction.
 */
using Common.Notifications;
using Enterprise.Common.Collections;
using Enterprise.Common.Logging;
using Enterprise.Common.Licensing;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Notifications;
using Enterprise.Notifications;
using Enterprise.Notifications.Providers;
using NotificationEntities = Configuration.SecurityForExchange.Notifications;
using Enterprise.Pelnelix.Interfaces.Licensing;

namespace Common.Licensing
{
    public sealed class LicensingExpirationTask : LicensingNotificationTaskBase
    {
        public LicensingExpirationTask(INotifier notifier, ILicensingStatusProvider licensingStatusProvider, IResourceProvider resourceProvider)
            : base(notifier, licensingStatusProvider, resourceProvider)
        {
        }

        /// <summary>
        /// This must be set before ShouldSendNotification is read whenever the first two conditions
        /// hold, or the getter throws NullReferenceException.
        /// </summary>
        public NotificationEntities.INotificationListSubset3 NotificationsSubset { get; set; }

        public override bool ShouldSendNotification
        {
            get
            {
                // Example: with ExpirationDays 30, a functional license with 12 days left notifies
                // and one with 45 does not. An already expired license is excluded here, since it
                // is covered by the outdated task.
                return
                    LicensingStatus.IsFunctional && 
                    LicensingStatus.InvalidityReason != InvalidityReason.Expired && 
                    LicensingStatus.DaysTillExpirationDate <= NotificationsSubset.LicenseNotificationsSettings.ExpirationDays;
            }
        }
    }
}
