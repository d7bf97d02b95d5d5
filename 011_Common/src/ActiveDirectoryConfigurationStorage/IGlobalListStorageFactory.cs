using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Makes the storages of the global lists kept in Active Directory.
	/// </summary>
	public interface IGlobalListStorageFactory : ISubsetStorageFactory
	{
	}
}
