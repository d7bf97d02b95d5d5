using Enterprise.Configuration.Subsets.Notifications;

namespace Configuration.SecurityForExchange.Notifications
{
	/// <summary>
	/// Базовый отображаемый блок конфигурации, предоставляет настройки оповещений администратора об инцидентах безопасности.
	/// </summary>
	public interface INotificationListSubset2
	{
		/// <summary>
		/// Настройки оповещений о результатах дополнительных проверок Транспортного антивируса.
		/// </summary>
		IProcessedEmailNotificationSettings InfectedEmailNotificationSettings { get; set; }

		/// <summary>
		/// Настройки оповещений о результатах дополнительных проверок Транспортного антивируса.
		/// </summary>
		IProcessedEmailNotificationSettings CorruptedEmailNotificationSettings { get; set; }

		/// <summary>
		/// Настройки оповещений о результатах дополнительных проверок Транспортного антивируса.
		/// </summary>
		IProcessedEmailNotificationSettings ProtectedEmailNotificationSettings { get; set; }

		/// <summary>
		/// Настройки сообщений, формируемых Фильтром вложений при обнаружениии запрещённых вложений. 
		/// </summary>
		IProcessedEmailNotificationSettings AttachmentFilteringEmailNotificationSettings { get; set; }

		/// <summary>
		/// Возвращает или задает настройки типовых уведомлений.
		/// </summary>
		ICommonSystemEventsNotificationsSettings ErrorsNotificationsSettings { get; set; }

		/// <summary>
		/// Настройки оповещений о лицензии.
		/// </summary>
		ILicenseNotificationsSettings LicenseNotificationsSettings { get; set; }

		/// <summary>
		/// Настройки оповещений об обновлениях баз.
		/// </summary>
		ISystemEventsNotificationsSettings BasesNotificationsSettings { get; set; }
	}
}
