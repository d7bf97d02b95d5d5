/*
 * Trait that carries a registry path, set once through the constructor.
 */
namespace Enterprise.Configuration.SubsetTraits
{
	public sealed class RegistryStoredSubsetTrait : ISubsetTrait
	{
		public RegistryStoredSubsetTrait(string registryPath)
		{
			RegistryPath = registryPath;
		}


		public string RegistryPath { get; private set; }
	}
}
