using Enterprise.Configuration.Storage;

namespace Common.Configuration
{
	/// <summary>
	/// Makes the storages of the subsets of an Edge Transport server.
	/// </summary>
	public interface IEdgeSubsetStorageFactory : ISubsetStorageFactory
	{
	}
}
