using Enterprise.Configuration.Subsets.Notifications;

namespace Configuration.SecurityForExchange.Notifications
{
	/// <summary>
	/// Базовый отображаемый блок конфигурации, предоставляет настройки оповещений администратора об инцидентах безопасности.
	/// </summary>
	public interface INotificationListSubset
	{
		/// <summary>
		/// Настройки оповещений о результатах дополнительных проверок Транспортного антивируса.
		/// </summary>
		IEmailProtectionNotificationSubset InfectedObjectNotificationSubset { get; set; }

		/// <summary>
		/// Настройки оповещений о результатах дополнительных проверок Транспортного антивируса.
		/// </summary>
		IEmailProtectionNotificationSubset CorruptedObjectNotificationSubset { get; set; }

		/// <summary>
		/// Настройки оповещений о результатах дополнительных проверок Транспортного антивируса.
		/// </summary>
		IEmailProtectionNotificationSubset ProtectedObjectNotificationSubset { get; set; }
		
		/// <summary>
		/// Настройки оповещений о системных событиях.
		/// </summary>
		ISystemNotificationSubset SystemNotificationSubset { get; set; }
	}
}
