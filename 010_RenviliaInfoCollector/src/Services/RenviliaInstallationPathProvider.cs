using Enterprise.Common;
using Enterprise.Common.Helpers;

namespace Renvilia.InfoCollector.Services
{
	// Important: RENVILIA uses x32 MMC registry entry even on x64 systems as FX snap-in is 32-bit.
	internal sealed class RenviliaInstallationPathProvider : InstallationPathFromRegistryProviderBase
	{
		/// <summary>
		/// Gets the installation path of RENVILIA.
		/// </summary>
		protected override string GetInstallationPathFromRegistry()
		{
			// Reads the installation value from the 32-bit view, matching the note above about the
			// 32-bit snap-in.
			return RegistryHelper.GetValue(RegistryHelper.LocalMachine32,
				@"SOFTWARE\Microsoft\MMC\SnapIns\FX:{ccf061c4-b4b1-405f-9af6-e04741f5e7e3}",
				InstallationRegistryValueName);
		}
	}
}
