namespace Configuration.SecurityForExchange.Notifications
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface INotificationListSubset3 { }
	public interface IEmailSendingSettingsSubset { }
	public interface IProcessedEmailNotificationSettings { }
	public interface ILicenseNotificationsSettings { }
}
