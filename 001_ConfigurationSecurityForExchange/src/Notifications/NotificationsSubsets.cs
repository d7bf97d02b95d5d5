/*
 * Declares notification configuration interfaces. The list subset extends
 * INotificationListSubset2, and processed-mail notifications hold one subject-and-body template
 * for each receiver group.
 */
using Enterprise.Configuration.Subsets.Notifications;

namespace Configuration.SecurityForExchange.Notifications
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface INotificationListSubset3 : INotificationListSubset2
	{
		bool SendNotificationsToInternalUsersOnly { get; set; }
	}
	public interface IEmailSendingSettingsSubset
	{
		string AdministratorEmailAddress { get; set; }
	}
	/// <summary>
	/// Sender, receivers, administrator and additional addresses each get their own template
	/// object, so changing one leaves the others as they are; DoSaveToEventLog is separate from all
	/// four.
	/// </summary>
	public interface IProcessedEmailNotificationSettings
	{
		bool DoSaveToEventLog { get; set; }
		IEmailMessageTemplateSettings SenderEmailMessageSettings { get; set; }
		IEmailMessageTemplateSettings ReceiversEmailMessageSettings { get; set; }
		IEmailMessageTemplateSettings AdministratorEmailMessageSettings { get; set; }
		IEmailMessageTemplateSettings AdditionalAddressesEmailMessageSettings { get; set; }
	}
	public interface IEmailMessageTemplateSettings
	{
		string SubjectTemplate { get; set; }
		string BodyTemplate { get; set; }
	}
	public interface ILicenseNotificationsSettings : ISystemEventsNotificationsSettings
	{
		int ExpirationDays { get; set; }
	}
}
