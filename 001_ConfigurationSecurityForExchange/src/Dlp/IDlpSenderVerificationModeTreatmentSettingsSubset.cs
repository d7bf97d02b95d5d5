namespace Configuration.SecurityForExchange.Dlp
{
	/// <summary>
	/// Содержит настройки обработки правила ПУБФ.
	/// </summary>
	public interface IDlpSenderVerificationModeTreatmentSettingsSubset
	{
		/// <summary>
		/// Возвращает или задает флаг, указывающий, что с помощью значения режима проверки отправителя "Для всех" правило будет применятся только к внешним получателям.
		/// </summary>
		bool AllVerificationModeAffectsExternalMessages { get; set; }
	}
}
