using Configuration.SecurityForExchange.Cytazo;
using Configuration.SecurityForExchange.Licensing;
using Configuration.SecurityForExchange.Antispam.BusinessRules;

using Enterprise.Pelnelix.Interfaces.Licensing;

namespace Common.Cytazo
{
	public static class AntispamCytazoConfigurationHelper
	{
		public static bool IsDetectByCytazoEnabled(
			ICytazoCloudSettingsSubset4 cytazoCloudTypeSubset,
			ILicensingStatusSubset licensingStatus,
			IAntispamAdvancedSettings2 antispamSettings)
		{
			// Cloud detection needs all three: a cloud mode other than Off, the antispam cloud
			// option, and full functionality; any one failing disables it.
			return cytazoCloudTypeSubset.CytazoCloudType != CytazoCloudType.Off &&
					antispamSettings.UseCloud &&
					licensingStatus.FunctionalityLevel == FunctionalityLevel.FullFunctionality;
		}
	}
}
