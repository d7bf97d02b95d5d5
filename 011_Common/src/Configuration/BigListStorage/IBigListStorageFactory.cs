/*
 * Creates storages of type TStorage for local, profile or cluster use. The centralized kinds take
 * their Active Directory container path.
 */
using Common.ActiveDirectory;

namespace Common.Configuration.BigListStorage
{
    public interface IBigListStorageFactory<out TStorage>
    {
        TStorage CreateNotCentralizedStorage();
        TStorage CreateCentralizedProfileStorage(string profileName, ProductAdPath subsetContainerPath);
        TStorage CreateCentralizedClusterStorage(ProductAdPath subsetContainerPath);
    }
}
