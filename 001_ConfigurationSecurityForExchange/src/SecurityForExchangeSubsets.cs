namespace Configuration.SecurityForExchange
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IRenviliaDeploymentInformation { }
	public interface IProductVersionSubsetClustered { }
	public interface IProductVersionSubsetGlobal { }
	public interface IProductVersionSubsetProfile { }
	public interface IProductVersionSubsetSecurityOfficers { }
	public interface IProductVersionSubsetLocal { }
	public interface IMessageHeadersWriteSettings { }
	public interface IRenviliaDebuggingSettings { }
}
