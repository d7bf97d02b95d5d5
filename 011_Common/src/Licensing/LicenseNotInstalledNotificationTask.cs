/*
 * Sends the licensing notification only while the current licensing status reports that no license
 * key is installed; the base class fetches the status and sends, and this type supplies just that
 * condition.
 */
using Common.Notifications;
using Enterprise.Common.Localizing;
using Enterprise.Common.Licensing;
using Enterprise.Pelnelix.Interfaces.Licensing;
using Enterprise.Configuration.Subsets.Notifications;
using Configuration.SecurityForExchange.Notifications;

namespace Common.Licensing
{
    public sealed class LicenseNotInstalledNotificationTask : LicensingNotificationTaskBase
    {
        public LicenseNotInstalledNotificationTask(INotifier notifier, ILicensingStatusProvider licensingStatusProvider, IResourceProvider resourceProvider)
            : base(notifier, licensingStatusProvider, resourceProvider)
        {
        }

        public override bool ShouldSendNotification
        {
            // The status is fetched again on each read, so the answer reflects the license state
            // at the moment Execute asks.
            get { return LicensingStatus.InvalidityReason == InvalidityReason.NoLicenseKey; }
        }
    }
}
