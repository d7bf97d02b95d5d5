using Enterprise.Configuration.Storage;

namespace Common.Configuration
{
	/// <summary>
	/// Makes the storages of the global subsets overridden by files.
	/// </summary>
	public interface IOverriddenFileStorageFactory : ISubsetStorageFactory
	{
	}
}
