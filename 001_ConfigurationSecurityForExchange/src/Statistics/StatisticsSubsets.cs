namespace Configuration.SecurityForExchange.Statistics
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IRenviliaReportGenerationTaskScheduleSettingsSubset : Enterprise.Configuration.IIdentifiable { }
	public interface IGlobalRenviliaReportGenerationTaskScheduleSettingsSubset { }
	public interface IReportStorageRegistrySubset3 { }
}
