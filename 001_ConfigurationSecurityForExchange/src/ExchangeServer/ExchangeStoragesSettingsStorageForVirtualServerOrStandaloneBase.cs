using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Enterprise.Configuration.ClientHolder.Helpers;

namespace Configuration.SecurityForExchange.ExchangeServer
{
	/// <summary>
	/// Базовый класс для хранилища настроек Exchange для виртуального сервера или автономного Exchange.
	/// </summary>
	public abstract class ExchangeStoragesSettingsStorageForVirtualServerOrStandaloneBase : ExchangeStoragesSettingsStorageBase
	{
		/// <summary>
		/// Флаг, показывающий, доступен ли список общедоступных хранилищ.
		/// Определяет, будет ли загружаться список общедоступных хранилищ для выбранного виртуального сервера.
		/// Если вернется <b>false</b>, то будет сгенерирован пустой список.
		/// </summary>
		/// <returns>Если <b>true</b> - список доступен. В противном случае - нет.</returns>
		protected abstract bool IsStoreListAvailableForVirtualServer();

		/// <summary>
		/// Конструктор класса <see cref="ExchangeStoragesSettingsStorageForVirtualServerOrStandaloneBase" />.
		/// </summary>
		/// <param name="parameters">Параметры для создания хранилища настроек Exchange для виртуального сервера или автономного Exchange.</param>
		protected ExchangeStoragesSettingsStorageForVirtualServerOrStandaloneBase(ExchangeStoragesSettingsStorageBaseParameters parameters)
			: base(parameters)
		{
		}

		/// <see cref="ExchangeStoragesSettingsStorageBase.IsServerManagedByMyConfiguration" />
		protected override bool IsServerManagedByMyConfiguration(IServerProductInstallation3 server)
		{
			// Server names are matched by FQDN, ignoring case, because the same host can be
			// written in different letter case.
			return server.ServerFqdn.Equals(Parameters.ServerFqdn, StringComparison.OrdinalIgnoreCase);
		}

		/// <see cref="ExchangeStoragesSettingsStorageBase.GetProtectedStoreList" />
		protected override IEnumerable<IExchangeStore> GetProtectedStoreList()
		{
			// Without Active Directory no store list can be built, so an empty list is returned
			// instead of failing.
			if (!Parameters.ActiveDirectoryPartitionResolver.IsActiveDirectoryAvailable)
			{
				return new List<IExchangeStore>();
			}

			try
			{
				return IsStoreListAvailableForVirtualServer()
					? base.GetProtectedStoreList()
					: new List<IExchangeStore>();
			}
			catch (COMException exception)
			{
				Parameters.Logger.Write(Enterprise.Common.Logging.EventSeverity.Error, exception.ToString());
				return new List<IExchangeStore>();
			}
		}
	}
}
