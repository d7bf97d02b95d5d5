using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Notifications;
using Enterprise.Configuration.Validation;

namespace Configuration.SecurityForExchange.Notifications
{
	/// <summary>
	/// Настройки оповещений о результатах дополнительных проверок Транспортного антивируса.
	/// </summary>
	public interface IEmailProtectionNotificationSubset : INotificationSubset
	{
		/// <summary>
		/// Определяет, нужно ли отправлять сообщение о нарушении отправителю письма. 
		/// </summary>
		[DefaultPropertyValue(true)]
		bool SendEmailToSender { get; set; }

		/// <summary>
		/// Определяет, нужно ли отправлять сообщение о нарушении получателям письма.
		/// </summary>
		[DefaultPropertyValue(true)]
		bool SendEmailToRecipients { get; set; }
	}
}
