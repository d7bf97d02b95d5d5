/*
 * Moves notification settings from the INotificationListSubset2 layout to
 * INotificationListSubset3. It names INotificationListSubset3 as its only destination subset,
 * which ConfigurationUpgrader checks to decide whether this upgrade has already been done when it
 * reuses last installation data. The migration itself is a mapping callback handed to
 * SubsetUpgraderTools.UpgradeSubsetIfNecessary together with the calling upgrader.
 */
using System;

using Configuration.SecurityForExchange.Notifications;

using Common.Attributes;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Notifications;

using LoggerAttribute = Common.Attributes.LoggerAttribute;

namespace Common.Configuration.ConfigurationVersioning
{
   public sealed class NotificationsSettingsUpgrader : ISubsetUpgrader
   {
      private readonly SubsetUpgraderTools _upgraderTools;
      private readonly IObjectCreator _objectCreator;

      [Logger]
      public NotificationsSettingsUpgrader(SubsetUpgraderTools upgraderTools,
                                           IObjectCreator objectCreator)
      {
         _upgraderTools = upgraderTools;
         _objectCreator = objectCreator;
      }

      public Type[] DestinationSubsets
      {
         [Logger]
         get
         {
            // A new array is returned on each read, so callers cannot change the declared
            // destinations.
            return new[] { typeof(INotificationListSubset3) };
         }
      }

      [Logger]
      public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
      {
         // The callback receives the old subset as source and the new one as target; nearly all of
         // its settings are assigned across unchanged.
         _upgraderTools.UpgradeSubsetIfNecessary<INotificationListSubset2, INotificationListSubset3>    (
                                                                                                          (source, target) =>
                                                                                                          {
                                                                                                             // The bases settings are rebuilt as a new object
                                                                                                             // from the object creator. Its three fields are
                                                                                                             // copied one by one from the source, while the other
                                                                                                             // settings groups are assigned directly.
                                                                                                             var basesNotificationsSettings = _objectCreator.CreateObject<ICommonSystemEventsNotificationsSettings>();
                                                                                                             basesNotificationsSettings.AdditionalAddresses       = source.BasesNotificationsSettings.AdditionalAddresses;
                                                                                                             basesNotificationsSettings.DoSendToAdditionalAddresses
                                                                                                               = source.BasesNotificationsSettings.DoSendToAdditionalAddresses;
                                                                                                             basesNotificationsSettings.DoSendToAdministrator     = source.BasesNotificationsSettings.DoSendToAdministrator;

                                                                                                             target.AttachmentFilteringEmailNotificationSettings  = source.AttachmentFilteringEmailNotificationSettings;
                                                                                                             target.BasesNotificationsSettings                    = basesNotificationsSettings;
                                                                                                             target.CorruptedEmailNotificationSettings            = source.CorruptedEmailNotificationSettings;
                                                                                                             target.ErrorsNotificationsSettings                   = source.ErrorsNotificationsSettings;
                                                                                                             target.InfectedEmailNotificationSettings             = source.InfectedEmailNotificationSettings;
                                                                                                             target.LicenseNotificationsSettings                  = source.LicenseNotificationsSettings;
                                                                                                             target.ProtectedEmailNotificationSettings            = source.ProtectedEmailNotificationSettings;
                                                                                                             // This value is not taken from the source: every
                                                                                                             // migrated subset ends up sending notifications to
                                                                                                             // internal users only.
                                                                                                             target.SendNotificationsToInternalUsersOnly          = true;
                                                                                                          },
                                                                                                          configurationUpgrader
                                                                                                       );
      }
   }
}
