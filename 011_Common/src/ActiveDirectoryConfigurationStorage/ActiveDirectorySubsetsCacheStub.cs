using System;
using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
    /// <summary>
    /// Implements null object pattern for the active directory subset cache
    /// </summary>
    public class ActiveDirectorySubsetsCacheStub : IActiveDirectorySubsetsCache
    {
        /// <summary>
        /// Gets cached subset. If there is no subset cached it loads it.
        /// This method will be run simply in-line without caching.
        /// </summary>
        /// <param name="subsetPath">Path to subset</param>
        /// <param name="load">Function which provides loading result</param>
        /// <returns><see cref="SubsetLoadingResult"/></returns>
        public SubsetLoadingResult GetCachedOrLoad(string subsetPath, Func<SubsetLoadingResult> load)
        {
            // Every call reaches the directory, since nothing is stored and no clone is made.
            return load();
        }

        /// <summary>
        /// Removes subset holder from cache.
        /// This method does nothing.
        /// </summary>
        /// <param name="subsetPath">Path to subset</param>
        public void Reset(string subsetPath)
        {
        }
    }
}
