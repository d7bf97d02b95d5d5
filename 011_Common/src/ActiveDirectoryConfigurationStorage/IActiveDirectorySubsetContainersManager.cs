/*
 * Contract that maps a ProductAdPath to a subset container, returned as a string.
 */
using Common.ActiveDirectory;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface IActiveDirectorySubsetContainersManager
    {
        string GetOrCreateSubsetContainer(ProductAdPath productAdPath);
    }
}
