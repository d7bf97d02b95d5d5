namespace Configuration.SecurityForExchange.Backup
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IBackupConfigurationSubset2 { }
	public interface IServerInformationSubset { }
}
