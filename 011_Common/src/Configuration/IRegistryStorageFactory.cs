using Enterprise.Configuration.Storage;

namespace Common.Configuration
{
	/// <summary>
	/// Makes the storages of the subsets kept in the registry.
	/// </summary>
	public interface IRegistryStorageFactory : ISubsetStorageFactory
	{
	}
}
