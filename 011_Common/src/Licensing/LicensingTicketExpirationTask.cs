/*
 * Decides whether to send the activation ticket expiration notification, and supplies the
 * localized last ticket refresh error as an extra notification value. The decision reads the
 * licensing status and the current UTC time on each check and logs those inputs verbosely.
 * ActivationTicketRefreshStatus must be assigned before notification values are requested.
 */
using System;
using System.Collections.Generic;

using Enterprise.Common;
using Enterprise.Common.Licensing;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Configuration.Subsets.Licensing;

using Common.Notifications;

namespace Common.Licensing
{
	public sealed class LicensingTicketExpirationTask : LicensingNotificationTaskBase
	{
		private readonly ICurrentTimeProvider _currentTimeProvider;

		private readonly IResourceProvider _resourceProvider;

		private readonly IComponentLogger _logger;

		private const string TicketUpdateError = "TICKET_UPDATE_ERROR";

		public LicensingTicketExpirationTask(INotifier notifier, ILicensingStatusProvider licensingStatusProvider, ICurrentTimeProvider currentTimeProvider, IResourceProvider resourceProvider, IComponentLogger logger) : base(notifier, licensingStatusProvider, resourceProvider)
		{
			_currentTimeProvider = currentTimeProvider;
			_resourceProvider = resourceProvider;
			_logger = logger;
		}

		public IActivationTicketRefreshStatusSubset ActivationTicketRefreshStatus { get; set; }

		public override bool ShouldSendNotification
		{
			get
			{
				bool isActivationTicketInstalled = LicensingStatus.ActiveKey.IsActivationTicketInstalled();
				DateTime licenseExpirationDate = LicensingStatus.LicenseExpirationDate;
				DateTime currentUtcTime = _currentTimeProvider.GetCurrentUtcTime();
				int daysTillLicenseExpiration = LicensingStatus.ActiveKey.DaysTillExpirationDate;

				_logger.WriteVerbose("Checking if activation ticket expired. " +
							 $"isActivationTicketInstalled: {isActivationTicketInstalled}, licenseExpirationDate: {licenseExpirationDate}, " +
							 $"currentUtcTime: {currentUtcTime}, daysTillLicenseExpiration: {daysTillLicenseExpiration}.");
				// True only on the key's last day. For example, a license ending later today with
				// zero days left on the active key gives true, while one day left gives false.
				return isActivationTicketInstalled
					&& licenseExpirationDate > currentUtcTime 
					&& daysTillLicenseExpiration == 0;
			}
		}

		protected override IDictionary<string, string> GetNotificationAdditionalValues()
		{
			// Built fresh on each call from the last refresh status code.
			return new Dictionary<string, string>
			{
				[TicketUpdateError] = LicensingLocalizationHelpers.GetLocalizedTicketUpdateError(_resourceProvider, ActivationTicketRefreshStatus.LastStatusCode)
			};
		}
	}
}
