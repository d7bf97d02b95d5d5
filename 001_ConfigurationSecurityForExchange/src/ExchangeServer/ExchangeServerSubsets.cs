using ClusterAwareness.Interfaces;

namespace Configuration.SecurityForExchange.ExchangeServer
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IServerProductInstallation3
	{
		string ServerIdentifier { get; }
		ClusterType ClusterType { get; }
		string ClusterName { get; }
	}
	public interface IServerProductInstallationList2 { }
	public interface IExchangeStoreProtectionState2 { }
	public interface IGlobalExchangeStoreStates2 { }
	public interface IStoragesSubset { }
	public interface IMailboxClusteringModeSubset { }
}
