using Enterprise.Configuration.Storage;

namespace Common.Configuration
{
	/// <summary>
	/// Makes the storages of the subsets overridden by files of the server's profile.
	/// </summary>
	public interface IOverriddenProfileStorageFactory : ISubsetStorageFactory
	{
	}
}
