using Enterprise.Configuration.Storage;

namespace Common.Configuration
{
	/// <summary>
	/// Makes the storages of the subsets kept in files of the installation's configuration folder.
	/// </summary>
	public interface IFileStorageFactory : ISubsetStorageFactory
	{
	}
}
