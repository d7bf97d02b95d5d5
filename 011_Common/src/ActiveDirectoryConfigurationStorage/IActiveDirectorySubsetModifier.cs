/*
 * Reads and writes a subset through a directory entry: Load returns a SubsetLoadingResult, and
 * Save writes an untyped subset object.
 */
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface IActiveDirectorySubsetModifier
    {
        SubsetLoadingResult Load(IDirectoryEntry subsetEntry);
        void Save(IDirectoryEntry subsetEntry, object subset);
    }
}
