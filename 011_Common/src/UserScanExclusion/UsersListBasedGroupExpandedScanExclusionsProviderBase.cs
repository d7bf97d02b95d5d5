using Configuration.SecurityForExchange.ScanExcludedItem;
using Enterprise.Common.Collections;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets;

namespace Common.UserScanExclusion
{
    /// <summary>
    /// A GroupExpandedUserScanExclusionsProvider based on an IUserScanExclusionSubset
    /// CAUTION: A memory-only based storage, regardless of the provided settingsStorageProvider.
    /// This class requires a for-of-instance cache-updater.
    /// This class is an ISubsetStorage because the IConfigurationService requires it to.
    /// This also enables notifying the configuration service of changes, and also makes the
    /// configuration services ensure the provider has a presence in the staging area, chances 
    /// being that if more than one provider requests it its implementation will create a new instance
    /// per type to satisfy each, while for us it will be the same instance of the provider per type.
    /// </summary>
    public abstract class UsersListBasedGroupExpandedScanExclusionsProviderBase<TUserScanExclusionSubset,
        TGroupExpandedUserScanExclusionSubset>
        : GroupExpandedUserScanSettingsProviderBase<TUserScanExclusionSubset, TGroupExpandedUserScanExclusionSubset>
        where TUserScanExclusionSubset : class
        where TGroupExpandedUserScanExclusionSubset : class, IEntityListSettings<IExpandedScanExcludedItem>
    {
        /// <summary>
        /// UsersListBasedGroupExpandedScanExclusionsProviderBase
        /// </summary>
        /// <param name="arguments">Configuration and services of the provider</param>
        protected UsersListBasedGroupExpandedScanExclusionsProviderBase(
            GroupExpandedUserScanExclusionsProviderArguments<TUserScanExclusionSubset> arguments)
            : base(arguments)
        {
        }

        /// <summary>
        /// Load the required subset using ISubsetStorage-specific methods. This method will extract the entry
        /// from the IConfigurationServiceSubsetStagingArea.
        ///
        /// Implementors must handle all invalid cases internally.
        /// </summary>
        public override SubsetLoadingResult Load()
        {
            // A fresh target subset is built on each load, so callers never hold a reference to
            // the cached list.
            TGroupExpandedUserScanExclusionSubset result = CreateTargetSubset();
            // The first call builds and caches the expanded set; later calls reuse it until the
            // refresh replaces it.
            TGroupExpandedUserScanExclusionSubset cachedParsedExclusionSet = GetCachedParsedExclusionSet();

            result.Enabled = cachedParsedExclusionSet.Enabled;
            // When exclusions are disabled the list stays empty, so a disabled set loads as no
            // exclusions at all.
            if (result.Enabled)
            {
                result.List.AddRange(cachedParsedExclusionSet.List);
            }

            return new SubsetLoadingResult(result);
        }
    }
}
