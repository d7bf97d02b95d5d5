/*
 * Extends ISubsetStorage with the string path of the stored subset.
 */
using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface IActiveDirectorySubsetStorage : ISubsetStorage
    {
        string SubsetPath { get; }
    }
}
