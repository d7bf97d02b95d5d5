/*
 * Keys SubsetLoadingResult values by subset path: GetCachedOrLoad takes a load delegate that
 * produces a result, and Reset takes the same path key.
 */
using System;

using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface IActiveDirectorySubsetsCache
    {
        SubsetLoadingResult GetCachedOrLoad(string subsetPath, Func<SubsetLoadingResult> load);
        void Reset(string subsetPath);
    }
}
