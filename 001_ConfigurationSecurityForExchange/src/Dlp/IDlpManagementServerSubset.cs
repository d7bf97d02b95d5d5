namespace Configuration.SecurityForExchange.Dlp
{
	/// <summary>
	/// Содержит настройки сервера хранилища Менеджмента ПУБФ.
	/// </summary>
	public interface IDlpManagementServerSubset
	{
		/// <summary>
		/// Возвращает или задает имя сервера.
		/// </summary>
		string ServerFqdn { get; set; }
	}
}
