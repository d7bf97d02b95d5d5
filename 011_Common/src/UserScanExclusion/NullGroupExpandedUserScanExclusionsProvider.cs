using System;
using Configuration.SecurityForExchange.ScanExcludedItem;
using Enterprise.Configuration.Storage;

namespace Common.UserScanExclusion
{
    /// <summary>
    /// This provider is used to mark, that GroupExpanded settings are not active, e.g. excluded on server-side
    /// </summary>
    public sealed class NullGroupExpandedUserScanExclusionsProvider : ISubsetStorage
    {
        /// <summary>
        /// Reports the item type rather than a subset type, unlike the real provider.
        /// </summary>
        public Type SettingsType => typeof(IExpandedScanExcludedItem);

        /// <summary>
        /// Always unavailable, so consumers treat group-expanded exclusions as switched off rather
        /// than as an empty list.
        /// </summary>
        public SubsetLoadingResult Load() => SubsetLoadingResult.SubsetIsUnavailable;

        public void Save(object settings)
        {
            throw new NotSupportedException();
        }
    }
}
