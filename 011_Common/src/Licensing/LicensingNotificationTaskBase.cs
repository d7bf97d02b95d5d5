/*
 * Shared base for scheduled licensing notification tasks. Execute asks the subclass condition, and
 * when it holds it builds an entity provider from the current licensing status and localized
 * resources and passes it to the notifier. Subclasses can add extra string values, which are
 * wrapped together with the license entities. TryAbort does nothing unless it is overridden.
 */
using System.Collections.Generic;
using Common.Notifications;
using Configuration.SecurityForExchange.Notifications;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Pelnelix.Interfaces.Licensing;
using Enterprise.Common.Licensing;
using Enterprise.Notifications;
using Enterprise.Notifications.Providers;
using Enterprise.Scheduling;

namespace Common.Licensing
{
    public abstract class LicensingNotificationTaskBase : ILicensingNotificationTask
    {
        private readonly ILicensingStatusProvider _licensingStatusProvider;
        private readonly INotifier _notifier;
        private readonly IResourceProvider _resourceProvider;

        protected LicensingNotificationTaskBase(INotifier notifier, ILicensingStatusProvider licensingStatusProvider, IResourceProvider resourceProvider)
        {
            _notifier = notifier;
            _licensingStatusProvider = licensingStatusProvider;
            _resourceProvider = resourceProvider;
        }

        public abstract bool ShouldSendNotification { get; }

        /// <summary>
        /// This calls the provider on every read, so one Execute fetches the status at least twice:
        /// once inside the subclass condition and again for the entity provider.
        /// </summary>
        protected LicensingStatusInfo2 LicensingStatus
        {
            get { return _licensingStatusProvider.GetLicensingStatusInfo2(); }
        }

        public virtual void TryAbort()
        {
        }

        public virtual void Execute(Enterprise.Common.Scheduling.TaskStartReason taskStartReason)
        {
            if (ShouldSendNotification)
            {
                var licenseEntityProvider = new LicenseEntityProvider(LicensingStatus, _resourceProvider);
                IDictionary<string, string> notificationExtraValues = GetNotificationAdditionalValues();

                // Extra values are aggregated only when a subclass returns a dictionary; a null
                // return sends the license entities alone.
                _notifier.Notify(notificationExtraValues != null
                    ? (IEntityValueProvider) new EntitiesProviderAggregatorWrapper(licenseEntityProvider, notificationExtraValues)
                    : licenseEntityProvider);
            }
        }

        [return: NullIsOk]
        protected virtual IDictionary<string, string> GetNotificationAdditionalValues()
        {
            // Null is the default and means there are no additional values.
            return null;
        }
    }
}
