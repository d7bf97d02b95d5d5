using System;
using System.IO;

namespace Enterprise.Configuration.Storage
{
	public static class SettingsFileStorageHelper
	{
		/// <summary>
		/// The file of the subset type in the folder: the name of its interface with the extension ".config", e.g.
		/// "IDebuggingSettings.config".
		/// </summary>
		public static string GetConfigurationFileName(Type settingsType, string storagePath)
		{
			return Path.Combine(storagePath, settingsType.Name + ".config");
		}
	}
}
