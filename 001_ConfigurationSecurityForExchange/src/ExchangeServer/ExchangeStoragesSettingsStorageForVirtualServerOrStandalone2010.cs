namespace Configuration.SecurityForExchange.ExchangeServer
{
	/// <summary>
	/// Хранилище настроек Exchange для виртуального сервера или автономного Exchange (Exchange 2010).
	/// </summary>
	public class ExchangeStoragesSettingsStorageForVirtualServerOrStandalone2010 : ExchangeStoragesSettingsStorageForVirtualServerOrStandaloneBase
	{
		/// <summary>
		/// Конструктор класса <see cref="ExchangeStoragesSettingsStorageForVirtualServerOrStandalone2010" />.
		/// </summary>
		/// <param name="parameters">Параметры для создания хранилища настроек Exchange для виртуального сервера или автономного Exchange.</param>
		public ExchangeStoragesSettingsStorageForVirtualServerOrStandalone2010(ExchangeStoragesSettingsStorageBaseParameters parameters)
			: base(parameters)
		{
		}

		/// <see cref="ExchangeStoragesSettingsStorageForVirtualServerOrStandaloneBase.IsStoreListAvailableForVirtualServer" />
		protected override bool IsStoreListAvailableForVirtualServer()
		{
			// On Exchange 2010 the protected store list is always loaded for a virtual server. It
			// is not replaced with an empty list.
			return true;
		}
	}
}
