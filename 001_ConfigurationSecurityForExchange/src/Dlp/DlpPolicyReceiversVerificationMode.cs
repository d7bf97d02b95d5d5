namespace Configuration.SecurityForExchange.Dlp
{
	/// <summary>
	/// Определяет в каком случае будет проверятся получатель в соответствии с правилом ПУБФ.
	/// </summary>
	public enum DlpPolicyReceiversVerificationMode
	{
		/// <summary>
		/// Проверка для всех получателей.
		/// </summary>
		All,

		/// <summary>
		/// Проверка только для внешних получателей.
		/// </summary>
		External	
	}
}
