namespace Configuration.SecurityForExchange.Antispam.BusinessRules
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IAntispamGeneralSettings { }
	public interface IAntispamActionSettings2 { }
	public interface IAntispamAdvancedSettings2
	{
		bool UseCloud { get; set; }
	}
	public interface IAntispamPerformanceSettings { }
	public interface IAntispamUserScanExclusions3 { }
	public interface IGroupExpandedAntispamUserScanExclusions { }
	public interface IGroupExpandedAntispamMassMailReceiversWhitelistSubset { }
}
