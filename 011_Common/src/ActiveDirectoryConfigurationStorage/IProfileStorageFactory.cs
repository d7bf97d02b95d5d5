using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Makes the storages of the subsets of the server's profile kept in Active Directory.
	/// </summary>
	public interface IProfileStorageFactory : ISubsetStorageFactory
	{
	}
}
