using Enterprise.Configuration.Storage;

namespace Common.Configuration.BigListStorage
{
	/// <summary>
	/// Makes the storages of the big lists, kept in Active Directory an item each or in a file.
	/// </summary>
	public interface IBigListSubsetStorageFactory : ISubsetStorageFactory
	{
	}
}
