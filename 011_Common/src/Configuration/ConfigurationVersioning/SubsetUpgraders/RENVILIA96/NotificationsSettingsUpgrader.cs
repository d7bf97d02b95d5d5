/*
 * Moves notification settings from INotificationListSubset4 to INotificationListSubset5 by
 * assigning seven properties one for one, inside the callback given to UpgradeSubsetIfNecessary.
 */
using System;

using Configuration.SecurityForExchange.Notifications;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders.RENVILIA96
{
    public class NotificationsSettingsUpgrader : ISubsetUpgrader
    {
        private readonly SubsetUpgraderTools _upgraderTools;
        public NotificationsSettingsUpgrader(SubsetUpgraderTools upgraderTools)
        {
            _upgraderTools = upgraderTools;
        }

        public Type[] DestinationSubsets => new[] { typeof(INotificationListSubset5) };

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            _upgraderTools.UpgradeSubsetIfNecessary<INotificationListSubset4, INotificationListSubset5>((source, target) =>
            {
                // Each per-category notification setting is assigned directly from the old subset.
                // Any INotificationListSubset5 property not listed here stays as it was when the
                // target reached this lambda, so a new setting needs its own line.
                target.InfectedEmailNotificationSettings = source.InfectedEmailNotificationSettings;
                target.AttachmentFilteringEmailNotificationSettings = source.AttachmentFilteringEmailNotificationSettings;
                target.ErrorsNotificationsSettings = source.ErrorsNotificationsSettings;
                target.LicenseNotificationsSettings = source.LicenseNotificationsSettings;
                target.BasesNotificationsSettings = source.BasesNotificationsSettings;
                target.SendNotificationsToInternalUsersOnly = source.SendNotificationsToInternalUsersOnly;
                target.BulkMessagesFilteringNotificationSettings = source.BulkMessagesFilteringNotificationSettings;
            }, configurationUpgrader);
        }
    }
}
