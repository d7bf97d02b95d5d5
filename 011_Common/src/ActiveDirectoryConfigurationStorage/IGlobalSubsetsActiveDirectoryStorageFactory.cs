using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Makes the storages of the global subsets kept in Active Directory.
	/// </summary>
	public interface IGlobalSubsetsActiveDirectoryStorageFactory : ISubsetStorageFactory
	{
	}
}
