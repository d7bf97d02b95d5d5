/*
 * Fills a blank INotificationListSubset3 with preset notification values, taking every subject and
 * body text from the resource provider given to the constructor. BuildCore handles the corrupted,
 * infected and protected categories in the same way. For each one, a shared helper sets the
 * event-log flag and the subject templates, and then a category helper sets the body templates.
 * Attachment filtering has its own method, which sets the event-log flag, subjects and bodies.
 * License and base-update notifications get fixed flags and a day count, and the whole subset is
 * limited to internal users.
 */
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.DefaultValues;

namespace Configuration.SecurityForExchange.Notifications
{
	/// <summary>
	/// Провайдер пресета значений для <see cref="INotificationListSubset3" />.
	/// </summary>
	public sealed class NotificationListSubset3DefaultValuesProvider : SubsetBuilderBase<INotificationListSubset3>
	{
		/// <summary>
		/// Asked for templates each time BuildCore runs, rather than copied into fields when the
		/// object is built.
		/// </summary>
		private readonly IResourceProvider _resourceProvider;

		/// <summary>
		/// Конструктор класса <see cref="NotificationListSubset3DefaultValuesProvider" />.
		/// </summary>
		/// <param name="objectCreator">Объект, использующийся для создания входных параметров.</param>
		/// <param name="resourceProvider">Поставщик ресурсов.</param>
		public NotificationListSubset3DefaultValuesProvider(IObjectCreator objectCreator, IResourceProvider resourceProvider)
			: base(objectCreator)
		{
			_resourceProvider = resourceProvider;
		}

		/// <summary>
		/// Метод для построения пресета с заглушками отображаемых параметров.
		/// </summary>
		/// <param name="blankInstance">Экземпляр класса, в котором нужно заполнить значения для пресета.</param>
		protected override void BuildCore(INotificationListSubset3 blankInstance)
		{
			// The shared helper writes only DoSaveToEventLog and SubjectTemplate, and the category
			// helper writes only BodyTemplate. The two calls touch separate properties, so
			// swapping them gives the same result.
			SetDefaultValuesForEmailProtectionNotification(blankInstance.CorruptedEmailNotificationSettings);
			SetDefaultValuesForCorruptedObjectNotification(blankInstance.CorruptedEmailNotificationSettings);

			// Infected settings follow the same two-step pattern as the corrupted ones, with their
			// own body templates.
			SetDefaultValuesForEmailProtectionNotification(blankInstance.InfectedEmailNotificationSettings);
			SetDefaultValuesForInfectedObjectNotification(blankInstance.InfectedEmailNotificationSettings);

			// Protected settings also use the administrator subject template from the shared
			// helper, so they differ from the other two categories only in their bodies.
			SetDefaultValuesForEmailProtectionNotification(blankInstance.ProtectedEmailNotificationSettings);
			SetDefaultValuesForProtectedObjectNotification(blankInstance.ProtectedEmailNotificationSettings);

			// Attachment filtering skips the shared antivirus helper, so none of the antivirus
			// subject templates end up here.
			SetDefaultValuesForAttachmentFilteringNotification(blankInstance.AttachmentFilteringEmailNotificationSettings);

			// License events are both mailed to the administrator and written to the event log by
			// default.
			blankInstance.LicenseNotificationsSettings.DoSendToAdministrator = true;
			blankInstance.LicenseNotificationsSettings.DoSaveToEventLog = true;

			// Preset value of 15 for the license ExpirationDays setting.
			blankInstance.LicenseNotificationsSettings.ExpirationDays = 15;

			// Only administrator delivery is switched on for base updates; DoSaveToEventLog is not
			// set here, so it keeps whatever value the blank instance carries.
			blankInstance.BasesNotificationsSettings.DoSendToAdministrator = true;

			// Applies to the whole subset, not to a single category.
			blankInstance.SendNotificationsToInternalUsersOnly = true;
		}

		/// <summary>
		/// Sender, receivers and administrator all get the administrator subject template, and only
		/// additional addresses get the general one.
		/// </summary>
		private void SetDefaultValuesForEmailProtectionNotification(IProcessedEmailNotificationSettings subset)
		{
			subset.DoSaveToEventLog = true;

			subset.SenderEmailMessageSettings.SubjectTemplate = _resourceProvider.GetString_Antivirus_Notification_AdministratorNotificationSubjectTemplate();
			subset.ReceiversEmailMessageSettings.SubjectTemplate = _resourceProvider.GetString_Antivirus_Notification_AdministratorNotificationSubjectTemplate();
			subset.AdministratorEmailMessageSettings.SubjectTemplate = _resourceProvider.GetString_Antivirus_Notification_AdministratorNotificationSubjectTemplate();

			// Additional addresses are the only recipient whose subject differs from the others in
			// the antivirus categories.
			subset.AdditionalAddressesEmailMessageSettings.SubjectTemplate = _resourceProvider.GetString_Antivirus_Notification_GeneralNotificationSubjectTemplate();
		}

		/// <summary>
		/// Each category helper sets bodies for the four recipient kinds and leaves subjects and
		/// flags alone, so it relies on the shared helper for those.
		/// </summary>
		private void SetDefaultValuesForCorruptedObjectNotification(IProcessedEmailNotificationSettings subset)
		{
			subset.SenderEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_Antivirus_Notification_SenderCorruptedObjectNotificationBodyTemplate();
			subset.ReceiversEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_Antivirus_Notification_RecepientCorruptedObjectNotificationBodyTemplate();
			subset.AdministratorEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_Antivirus_Notification_AdministratorCorruptedObjectNotificationBodyTemplate();
			subset.AdditionalAddressesEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_Antivirus_Notification_GeneralCorruptedObjectNotificationBodyTemplate();
		}

		private void SetDefaultValuesForInfectedObjectNotification(IProcessedEmailNotificationSettings subset)
		{
			subset.SenderEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_Antivirus_Notification_SenderInfectedObjectNotificationBodyTemplate();
			subset.ReceiversEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_Antivirus_Notification_RecepientInfectedObjectNotificationBodyTemplate();
			subset.AdministratorEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_Antivirus_Notification_AdministratorInfectedObjectNotificationBodyTemplate();
			subset.AdditionalAddressesEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_Antivirus_Notification_GeneralInfectedObjectNotificationBodyTemplate();
		}

		private void SetDefaultValuesForProtectedObjectNotification(IProcessedEmailNotificationSettings subset)
		{
			subset.SenderEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_Antivirus_Notification_SenderProtectedObjectNotificationBodyTemplate();
			subset.ReceiversEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_Antivirus_Notification_RecepientProtectedObjectNotificationBodyTemplate();
			subset.AdministratorEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_Antivirus_Notification_AdministratorProtectedObjectNotificationBodyTemplate();
			subset.AdditionalAddressesEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_Antivirus_Notification_GeneralProtectedObjectNotificationBodyTemplate();
		}

		/// <summary>
		/// The split here differs from the antivirus categories. Sender and receivers share one
		/// subject, while administrator and additional addresses share the general subject.
		/// </summary>
		private void SetDefaultValuesForAttachmentFilteringNotification(IProcessedEmailNotificationSettings subset)
		{
			subset.DoSaveToEventLog = true;

			subset.SenderEmailMessageSettings.SubjectTemplate = _resourceProvider.GetString_AttachmentFiltering_Notification_SenderAndReceiverNotificationSubjectTemplate();
			subset.ReceiversEmailMessageSettings.SubjectTemplate = _resourceProvider.GetString_AttachmentFiltering_Notification_SenderAndReceiverNotificationSubjectTemplate();
			subset.AdministratorEmailMessageSettings.SubjectTemplate = _resourceProvider.GetString_AttachmentFiltering_Notification_GeneralNotificationSubjectTemplate();
			subset.AdditionalAddressesEmailMessageSettings.SubjectTemplate = _resourceProvider.GetString_AttachmentFiltering_Notification_GeneralNotificationSubjectTemplate();

			// Sender and receiver each get their own body, and administrator and additional
			// addresses both use the general body.
			subset.SenderEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_AttachmentFiltering_Notification_SenderNotificationBodyTemplate();
			subset.ReceiversEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_AttachmentFiltering_Notification_ReceiverNotificationBodyTemplate();
			subset.AdministratorEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_AttachmentFiltering_Notification_GeneralNotificationBodyTemplate();
			subset.AdditionalAddressesEmailMessageSettings.BodyTemplate = _resourceProvider.GetString_AttachmentFiltering_Notification_GeneralNotificationBodyTemplate();
		}
	}
}
