/*
 * Decides whether private cloud mode is active and, when it is, writes the three private
 * configuration files from the settings into a temp folder. That folder also serves as the private
 * config path. The files are written in the setter of the cloud settings, so each assignment in
 * private mode rewrites all three with the current bytes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Configuration.SecurityForExchange.Cytazo;

using Enterprise.Common.Utilities;

namespace Common.Cytazo
{
	public sealed class KpsnPathProvider
	{
		private readonly TempFoldersManager _tempFoldersManage;

		private ICytazoCloudSettingsSubset4 _cytazoCloudSettings;

		public KpsnPathProvider(TempFoldersManager tempFoldersManage)
		{
			_tempFoldersManage = tempFoldersManage;
		}

		public ICytazoCloudSettingsSubset4 CytazoCloudSettings
		{
			get
			{
				return _cytazoCloudSettings;
			}
			set
			{
				_cytazoCloudSettings = value;

				if (IsKpsnUsed)
				{
					EnsureFilesExist(_tempFoldersManage.TempFolderPath, _cytazoCloudSettings);
				}
			}
		}

		public string KpsnConfigPath
		{
			get
			{
				return _tempFoldersManage.TempFolderPath;
			}
		}

		public bool IsKpsnUsed
		{
			get
			{
				// Throws if read before CytazoCloudSettings has been assigned.
				return _cytazoCloudSettings.CytazoCloudType == CytazoCloudType.PrivateMode;
			}
		}

		private static void EnsureFilesExist(string folder, ICytazoCloudSettingsSubset4 cytazoCloudSettingsSubset)
		{
			EnsureFileExist(Path.Combine(folder, "ksncli_private.dat"), cytazoCloudSettingsSubset.KsncliPrivateDat);
			EnsureFileExist(Path.Combine(folder, "kc_private.xms"), cytazoCloudSettingsSubset.KcPrivateXms);
			EnsureFileExist(Path.Combine(folder, "kh_private.xms"), cytazoCloudSettingsSubset.KhPrivateXms);
		}

		private static void EnsureFileExist(string path, IEnumerable<byte> content)
		{
			// WriteAllBytes replaces any existing file at the path, so earlier content is not
			// kept.
			File.WriteAllBytes(path, content.ToArray());
		}
	}
}
