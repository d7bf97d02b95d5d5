using Enterprise.Configuration.Storage;

namespace Common.Configuration
{
	/// <summary>
	/// Makes the storages of the subsets whose storage is named explicitly for them.
	/// </summary>
	public interface IExplicitStorageFactoryProvider : ISubsetTypeUnawareStorageFactory
	{
	}
}
