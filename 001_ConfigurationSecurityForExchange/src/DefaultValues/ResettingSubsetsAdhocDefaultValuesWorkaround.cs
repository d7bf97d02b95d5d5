using Configuration.SecurityForExchange.Antispam.BusinessRules;
using Configuration.SecurityForExchange.Antivirus;

namespace Configuration.SecurityForExchange.DefaultValues
{
	/// <summary>
	/// Adjusts the defaults that replace a subset on a reset that keeps protection enabled.
	/// </summary>
	public static class ResettingSubsetsAdhocDefaultValuesWorkaround
	{
		/// <summary>
		/// A protection that is on in the loaded subset stays on in its defaults: transport anti-virus,
		/// mailbox anti-virus (its VSAPI scanning subset) and antispam. A protection that is off takes
		/// the default; other subsets are left as they are.
		/// </summary>
		public static void AdjustSubsetIfNeeded(object loadedSubset, object defaultSubset)
		{
			if (loadedSubset is ITransportAntivirusGeneralSettings transportAntivirus && transportAntivirus.ProtectionEnabled)
			{
				((ITransportAntivirusGeneralSettings)defaultSubset).ProtectionEnabled = true;
			}

			if (loadedSubset is IVsapiScanningSettings2 vsapiScanning && vsapiScanning.Enabled)
			{
				((IVsapiScanningSettings2)defaultSubset).Enabled = true;
			}

			if (loadedSubset is IAntispamGeneralSettings antispam && antispam.ProtectionEnabled)
			{
				((IAntispamGeneralSettings)defaultSubset).ProtectionEnabled = true;
			}
		}
	}
}
