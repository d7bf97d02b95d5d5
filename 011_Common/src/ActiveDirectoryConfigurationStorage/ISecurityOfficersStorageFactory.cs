using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Makes the storages of the security officers' subsets kept in Active Directory.
	/// </summary>
	public interface ISecurityOfficersStorageFactory : ISubsetStorageFactory
	{
	}
}
