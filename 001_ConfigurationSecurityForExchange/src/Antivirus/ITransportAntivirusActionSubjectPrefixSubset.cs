namespace Configuration.SecurityForExchange.Antivirus
{
	/// <summary>
	/// Блок конфигурации Транспортного антивируса, содержащий настройки префиксов темы письма в случае различных событий, в которых был задействован Транспортный антивирус.
	/// </summary>
	public interface ITransportAntivirusActionSubjectPrefixSubset
	{
		/// <summary>
		/// Возвращает или задает настройки префиксов темы письма в случае нахождения зараженного файла.
		/// </summary>
		IAntivirusActionSubjectPrefixSettings Infected { get; set; }

		/// <summary>
		/// Возвращает или задает настройки префиксов темы письма в случае нахождения запароленного файла.
		/// </summary>
		IAntivirusActionSubjectPrefixSettings Protected { get; set; }

		/// <summary>
		/// Возвращает или задает настройки префиксов темы письма в случае нахождения поврежденного файла.
		/// </summary>
		IAntivirusActionSubjectPrefixSettings Corrupted { get; set; }
	}
}
