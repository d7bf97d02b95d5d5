/*
 * Upgrades notification settings from INotificationListSubset3 to INotificationListSubset4 by
 * assigning six settings one to one through SubsetUpgraderTools, with no value altered on the way.
 */
using System;
using Configuration.SecurityForExchange.Notifications;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders.RENVILIA95
{
    public class NotificationsSettingsUpgrader : ISubsetUpgrader
    {
        private readonly SubsetUpgraderTools _upgraderTools;

        public NotificationsSettingsUpgrader(SubsetUpgraderTools upgraderTools)
        {
            _upgraderTools = upgraderTools;
        }

        public Type[] DestinationSubsets
        {
            get
            {
                // This is the destination type, returned in a new array on each access.
                var subsetTypes = new[] { typeof(INotificationListSubset4) };
                return subsetTypes;
            }
        }

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            _upgraderTools.UpgradeSubsetIfNecessary<INotificationListSubset3, INotificationListSubset4>((source, target) =>
            {
                // Each property is assigned directly from the source: attachment filtering and
                // infected email settings first, then the bases, errors and license settings and
                // the internal-users-only flag.
                target.AttachmentFilteringEmailNotificationSettings = source.AttachmentFilteringEmailNotificationSettings;
                target.InfectedEmailNotificationSettings = source.InfectedEmailNotificationSettings;

                target.BasesNotificationsSettings = source.BasesNotificationsSettings;
                target.ErrorsNotificationsSettings = source.ErrorsNotificationsSettings;
                target.LicenseNotificationsSettings = source.LicenseNotificationsSettings;
                target.SendNotificationsToInternalUsersOnly = source.SendNotificationsToInternalUsersOnly;
            }, configurationUpgrader);
        }
    }
}
