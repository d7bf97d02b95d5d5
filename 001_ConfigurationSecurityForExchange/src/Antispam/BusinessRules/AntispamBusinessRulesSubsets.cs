using Configuration.SecurityForExchange.ScanExcludedItem;
using Enterprise.Configuration.Subsets;

namespace Configuration.SecurityForExchange.Antispam.BusinessRules
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IAntispamGeneralSettings
	{
		bool ProtectionEnabled { get; set; }
	}
	public interface IAntispamActionSettings2 { }
	public interface IAntispamAdvancedSettings2
	{
		bool UseCloud { get; set; }
	}
	public interface IAntispamPerformanceSettings { }
	public interface IAntispamUserScanExclusions3 : IEntityListSettings<IScanExcludedItem> { }
	public interface IGroupExpandedAntispamUserScanExclusions { }
	public interface IGroupExpandedAntispamMassMailReceiversWhitelistSubset { }
}
