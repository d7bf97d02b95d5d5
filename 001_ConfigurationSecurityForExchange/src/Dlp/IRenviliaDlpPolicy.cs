using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Notifications;
using Enterprise.Configuration.Validation;

namespace Configuration.SecurityForExchange.Dlp
{
	/// <summary>
	/// Предоставляет основные свойства для правила ПУБФ RENVILIA.
	/// </summary>
	public interface IRenviliaDlpPolicy : IDlpPolicy, IDlpNotificationSettings, IAdditionalEmailAddressesSettings
	{
		/// <summary>
		/// Возвращает или задает настройки отправителей правила.
		/// </summary>
		IRenviliaDlpPolicySendersVerificationSettings SendersVerificationSettings { get; set; }

		/// <summary>
		/// Возвращает или задает настройки получателей правила.
		/// </summary>
		IRenviliaDlpPolicyReceiversVerificationSettings ReceiversVerificationSettings { get; set; }
	}
	
	/// <summary>
	/// Определяет настройки отправителей правила.
	/// </summary>
	public interface IRenviliaDlpPolicySendersVerificationSettings
	{
		/// <summary>
		/// Возвращает или задает режим проверки отправителей правила.
		/// </summary>
		DlpPolicyUserVerificationMode UserVerificationMode { get; set; }

		/// <summary>
		/// Возвращает или задает список объектов Active Directory, которые будут затронуты с помощью действий ПУБФ.
		/// </summary>
		ISendersAffectedObjects AffectedObjects { get; set; }

		/// <summary>
		/// Возвращает или задает список объектов Active Directory, которые будут исключены из действия ПУБФ.
		/// </summary>
		ISenderExcludedObjects ExcludedObjects { get; set; }
	}

	/// <summary>
	/// Определяет настройки получателей правила.
	/// </summary>
	public interface IRenviliaDlpPolicyReceiversVerificationSettings
	{
		/// <summary>
		/// Возвращает или задает режим проверки получателей правила.
		/// </summary>
		DlpPolicyReceiversVerificationMode ReceiversVerificationMode { get; set; }

		/// <summary>
		/// Возвращает или задает список объектов Active Directory, которые будут исключены из действия ПУБФ.
		/// </summary>
		IReceiversExcludedObjects ExcludedObjects { get; set; }
	}
}
