using Enterprise.Configuration.Storage;

namespace Common.Configuration
{
	/// <summary>
	/// Makes the storages of the global lists kept in files.
	/// </summary>
	public interface IGlobalListFileStorageFactory : ISubsetStorageFactory
	{
	}
}
