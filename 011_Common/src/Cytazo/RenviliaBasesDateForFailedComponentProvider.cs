/*
 * Resolves the issue date of the bases for a failed component. Antivirus and antispam components
 * read their update status subset through the configuration loader. Package and Kie components
 * have no bases date and get DateTime.MinValue.
 */
using System;
using Enterprise.Common;
using Enterprise.Common.Cytazo;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Updates;
using Enterprise.Pelnelix.Interfaces.ZufLight;
using Configuration.SecurityForExchange.Updates;

namespace Common.Cytazo
{
	public sealed class RenviliaBasesDateForFailedComponentProvider : IBasesDateForFailedComponentProvider
	{
		private readonly IConfigurationLoader _configurationLoader;

		public RenviliaBasesDateForFailedComponentProvider(IConfigurationLoader configurationLoader)
		{
			_configurationLoader = configurationLoader;
		}

		public DateTime GetBasesDate(FailedComponentId componentId)
		{
			switch (componentId)
			{
			// All three antivirus ids share one update status subset, so they report the same
			// date.
			case FailedComponentId.AntivirusBasis:
			case FailedComponentId.AntivirusBpa:
			case FailedComponentId.AntivirusLowLevel:
				return _configurationLoader.Load<IAntivirusUpdateStatusSubset>().GetIssueDateOrMinValue();
			case FailedComponentId.AntispamBaseSpam:
			case FailedComponentId.AntispamBaseAntivirus:
			case FailedComponentId.AntispamBasePhishing:
				return _configurationLoader.Load<IAntispamUpdateStatusSubset>().GetIssueDateOrMinValue();
			case FailedComponentId.OfflineUpdaterPackage:
			case FailedComponentId.CloudPackage:
			case FailedComponentId.KlnagentPackage:
			case FailedComponentId.Kie:
				return DateTime.MinValue;
			// Any value outside the listed cases throws InvalidEnumValueException instead of
			// returning a date.
			default:
				throw new InvalidEnumValueException(componentId);
			}
		}
	}
}
