/*
 * Decides whether to report a failed activation ticket update. It requires an installed ticket, a
 * last refresh status other than Success, a key the helper reports as expiring soon, and at least
 * one day left.
 */
using Common.Dashboard;
using Common.Notifications;

using Enterprise.Common.Localizing;
using Enterprise.Common.Licensing;

using Enterprise.Configuration.Subsets.Licensing;

using Enterprise.Pelnelix.Interfaces.Licensing;

namespace Common.Licensing
{
	public sealed class LicensingTicketUpdateFailedTask : LicensingNotificationTaskBase
	{
		public LicensingTicketUpdateFailedTask(
			INotifier notifier,
			ILicensingStatusProvider licensingStatusProvider,
			IResourceProvider resourceProvider)
			: base(notifier, licensingStatusProvider, resourceProvider)
		{
		}

		public IActivationTicketRefreshStatusSubset ActivationTicketRefreshStatus { get; set; }

		public override bool ShouldSendNotification
		{
			get
			{
				// The days > 0 check leaves the zero-day case to the expiration task, which
				// requires exactly zero days.
				return LicensingStatus.ActiveKey.IsActivationTicketInstalled() &&
					ActivationTicketRefreshStatus.LastStatusCode != LicenseOperationStatusCode.Success &&
					LicensingHelper.WillTicketExpireSoon(LicensingStatus.ActiveKey.DaysTillExpirationDate) &&
					LicensingStatus.ActiveKey.DaysTillExpirationDate > 0;
			}
		}
	}
}
