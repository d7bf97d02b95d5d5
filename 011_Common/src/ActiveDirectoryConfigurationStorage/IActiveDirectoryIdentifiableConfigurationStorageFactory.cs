using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Makes the storages of the identifiable subsets kept in Active Directory, an item each.
	/// </summary>
	public interface IActiveDirectoryIdentifiableConfigurationStorageFactory : ISubsetStorageFactory
	{
	}
}
