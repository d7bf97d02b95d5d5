/*
 * Builds ActiveDirectoryNamedDataStorage instances for any base path, each sharing the one
 * directory-services object given to the factory at construction.
 */
using ClusterAwareness.ActiveDirectoryServices;
using Enterprise.Common;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public class ActiveDirectoryNamedDataStorageFactory : IActiveDirectoryNamedDataStorageFactory
    {
        private readonly IActiveDirectoryServices _activeDirectoryServices;

        public ActiveDirectoryNamedDataStorageFactory(IActiveDirectoryServices activeDirectoryServices)
        {
            _activeDirectoryServices = Guard.GetNotNull(activeDirectoryServices, "activeDirectoryServices");
        }

        public IActiveDirectoryNamedDataStorage CreateActiveDirectoryNamedDataStorage(string baseObjectPath)
        {
            // The base path is validated by the storage's constructor, so an empty path fails at
            // this call.
            return new ActiveDirectoryNamedDataStorage(baseObjectPath, _activeDirectoryServices);
        }
    }
}
