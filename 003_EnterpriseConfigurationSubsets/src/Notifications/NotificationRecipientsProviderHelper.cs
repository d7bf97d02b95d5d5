/*
 * Collects the notification addresses chosen by the settings flags. Security officers, violators,
 * managers and the extra configured addresses are each added only when their own flag is set.
 */
using System.Collections.Generic;
using Enterprise.Common.Mailing;
using Enterprise.Configuration.Subsets.Dlp;

namespace Enterprise.Configuration.Subsets.Notifications
{
	public static class NotificationRecipientsProviderHelper
	{
		public static IEnumerable<string> GetNotificationRecipients(this IDlpNotificationSettings notificationSettings, IEnumerable<string> securityOfficers, IEnumerable<string> violators, IEnumerable<string> managers)
		{
			var result = new List<string>();

			// Returns an empty array before any of the passed sequences is read when notifications
			// are off.
			if (!notificationSettings.SendNotification)
			{
				return result.ToArray();
			}

			if (notificationSettings.SendToSecurityOfficer)
			{
				result.AddRange(securityOfficers);
			}

			if (notificationSettings.SendToViolator)
			{
				result.AddRange(violators);
			}

			if (notificationSettings.SendToManager)
			{
				result.AddRange(managers);
			}

			if (notificationSettings.SendToAdditionalEmailAddresses)
			{
				result.AddRange(notificationSettings.AdditionalEmailAddresses.GetEmails());
			}

			// Duplicates are kept, so an address that belongs to two enabled groups appears twice.
			return result.ToArray();
		}
	}
}
