using System;
using Enterprise.Configuration.ClientHolder.Helpers;
using Microsoft.Win32;

namespace Configuration.SecurityForExchange.ExchangeServer
{
	/// <summary>
	/// Содержит методы для изменения и чтения информации из регистра о хранилищах Exchange сервера.
	/// </summary>
	public static class ExchangeStoreRegistryUtils
	{
		/// <summary>
		/// Пытается изменить значение регистра, отвечающее за проверку сообщений в хранилище.
		/// </summary>
		/// <param name="storeGuid">GUID хранилища.</param>
		/// <param name="storeType">Тип хранилища.</param>
		/// <param name="exchangeServerName">Имя сервера, на котором производится изменение.</param>
		/// <param name="virusScanEnabledValue">Значение, которое нужно установить.</param>
		/// <returns><b>true</b> - если запись под заданным ключом существует и ее текущее значение не совпадает со значением, которое нужно установить.</returns>
		public static bool TrySetVirusScanEnabledValue(Guid storeGuid, ExchangeStoreType storeType, string exchangeServerName, bool virusScanEnabledValue)
		{
			string keyName = GetExchangeStoreRegistryKeyName(storeType, storeGuid, exchangeServerName);
			using (RegistryKey virusScanningKey = Registry.LocalMachine.OpenSubKey(keyName, true))
			{
				if (virusScanningKey == null)
				{
					return false;
				}
				// If the value is missing, scanning counts as enabled, and the default is stored
				// as 1 for true. The registry value is read as a number and converted to bool.
				bool currentIsVirusScanningEnabled = Convert.ToBoolean(virusScanningKey.GetValue("VirusScanEnabled", Convert.ToInt32(true)));

				// Returns false when nothing changes. Callers can use true to mean a write
				// actually happened.
				if (currentIsVirusScanningEnabled == virusScanEnabledValue)
				{
					return false;
				}

				// Written as an int, 0 or 1, not as a bool, so the registry value stays numeric.
				virusScanningKey.SetValue("VirusScanEnabled", Convert.ToInt32(virusScanEnabledValue));

				return true;
			}
		}

		private static string GetExchangeStoreRegistryKeyName(ExchangeStoreType storeType, Guid storeGuid, string exchangeServerName)
		{
			// The path is relative to HKEY_LOCAL_MACHINE. An example key segment is
			// "SRV01\\Mailbox-{guid}", using the enum name and the default Guid format.
			return string.Format(@"System\CurrentControlSet\Services\MSExchangeIS\\{0}\\{1}-{2}", exchangeServerName, storeType, storeGuid);
		}
	}
}
