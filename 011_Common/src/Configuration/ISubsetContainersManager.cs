/*
 * Gets or creates the Active Directory container for a subset type at a product path, using the
 * given permissions setter.
 */
using Common.ActiveDirectory;
using Common.Configuration.BigListStorage;

namespace Common.Configuration
{
    public interface ISubsetContainersManager
    {
        string GetOrCreateSubsetContainer(System.Type subsetType, ProductAdPath productAdPath, ISubsetPermissionsSetter subsetPermissionsSetter);
    }
}
