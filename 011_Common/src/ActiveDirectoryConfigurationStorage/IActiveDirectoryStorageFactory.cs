using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Makes the storages of the subsets of a server or cluster kept in Active Directory.
	/// </summary>
	public interface IActiveDirectoryStorageFactory : ISubsetStorageFactory
	{
	}
}
