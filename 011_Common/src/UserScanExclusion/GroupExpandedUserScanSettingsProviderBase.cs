using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.ActiveDirectoryProviders;
using Configuration.SecurityForExchange.ScanExcludedItem;
using Enterprise.Common.Collections;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets;

namespace Common.UserScanExclusion
{
    /// <summary>
    /// A GroupExpandedUserScanExclusionsProvider based on an TUserScanExclusionSubset
    /// CAUTION: A memory-only based storage, regardless of the provided settingsStorageProvider.
    /// This class requires a for-of-instance cache-updater.
    /// This class is an ISubsetStorage because the IConfigurationService requires it to.
    /// This also enables notifying the configuration service of changes, and also makes the
    /// configuration services ensure the provider has a presence in the staging area, chances 
    /// being that if more than one provider requests it its implementation will create a new instance
    /// per type to satisfy each, while for us it will be the same instance of the provider per type.
    /// </summary>
    public abstract class GroupExpandedUserScanSettingsProviderBase<TUserScanExclusionSubset,
        TGroupExpandedUserScanExclusionSubset>
        : ISubsetStorage
        where TUserScanExclusionSubset : class
        where TGroupExpandedUserScanExclusionSubset : class
    {
        /// <summary>
        /// Volatile so the refresh job's replacement of the whole set is seen by readers on other
        /// threads without locking; the set is swapped, never edited in place.
        /// </summary>
        private volatile TGroupExpandedUserScanExclusionSubset _cachedExpandedScanExclusionSubset;

        private readonly ICancelableDelayedJob _updateCacheJob;

        /// <summary>
        /// GroupExpandedUserScanSettingsProviderBase
        /// </summary>
        /// <param name="arguments">Configuration and services of the provider</param>
        protected GroupExpandedUserScanSettingsProviderBase(GroupExpandedUserScanExclusionsProviderArguments<TUserScanExclusionSubset> arguments)
        {
            Arguments = arguments;
            // Both a source change and the periodic timer trigger the same refresh.
            Arguments.UserScanExclusionSubsetHolder.ValueChanged += UpdateCacheIfObsolete;
            // The periodic job keeps directory group membership current even when the source
            // settings never change.
            _updateCacheJob = Arguments.DelayedJobExecuter.StartPeriodicJob(arguments.CacheInvalidationTimeout, UpdateCacheIfObsolete);
        }

        /// <summary>
        /// Load the required subset using ISubsetStorage-specific methods. This method will extract the entry
        /// from the IConfigurationServiceSubsetStagingArea.
        ///
        /// Implementors must handle all invalid cases internally.
        /// </summary>
        public abstract SubsetLoadingResult Load();

        /// <summary>
        /// The Type of the settings!
        /// </summary>
        public Type SettingsType
        {
            get
            {
                return typeof(TGroupExpandedUserScanExclusionSubset);
            }
        }

        /// <summary>
        /// Not possible to implement, because the settings object is a collection of other objects.
        /// </summary>
        /// <param name="settings"></param>
        public void Save(object settings)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not possible to implement, because the settings object is a collection of other objects.
        /// </summary>
        public void Delete()
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            // Stops the periodic refresh; the ValueChanged handler stays subscribed.
            _updateCacheJob.Cancel();
        }

        /// <summary>
        /// Configuration and services, see GroupExpandedUserScanExclusionsProviderArguments for more info
        /// </summary>
        protected GroupExpandedUserScanExclusionsProviderArguments<TUserScanExclusionSubset> Arguments
        {
            get;
            private set;
        }

        /// <summary>
        /// Fills the given empty subset with the expanded exclusions; it is called on every reload.
        /// </summary>
        protected abstract void ExpandExclusionList(TGroupExpandedUserScanExclusionSubset result);

        /// <summary>
        /// Convert a single-string represented user to IScanExcludedUser
        /// </summary>
        /// <param name="value"></param>
        protected IExpandedScanExcludedItem ConvertRawToScanExcludedUser(string value)
        {
            // Plain-text entries have no directory data, so the raw value fills every identity
            // field and can match on any of them.
            IExpandedScanExcludedItem expandedScanExcludedItem = Arguments.SubsetTypeManager.CreateObject<IExpandedScanExcludedItem>();
            expandedScanExcludedItem.MailboxFolderName = value;
            expandedScanExcludedItem.DisplayName = value;
            expandedScanExcludedItem.Email = value;
            expandedScanExcludedItem.LegacyExchangeDn = value;

            return expandedScanExcludedItem;
        }

        /// <summary>
        /// Expands the given ad item to a collection of IScanExcludedUsers.
        /// </summary>
        /// <param name="itemGuid"></param>
        /// <param name="isContainer"></param>
        protected IEnumerable<IExpandedScanExcludedItem> ExpandAdItem(Guid itemGuid, bool isContainer)
        {
            var result = new List<IExpandedScanExcludedItem>();

            ReadOnlyCollection<GroupMember> proxyAddressMembers;
            // Proxy addresses are added for every directory item; group members are added only for
            // containers.
            if (Arguments.MemberEmailsProvider.TryGetProxyAddressesByGuid(itemGuid, out proxyAddressMembers))
            {
                result.AddRange(proxyAddressMembers.Select(ConvertGroupMemberToScanExcludedUser));
            }

            ReadOnlyCollection<GroupMember> groupMembers;
            if (isContainer)
            {
                if (Arguments.GroupMembersProvider.TryGetGroupMembers(itemGuid, out groupMembers))
                {
                    result.AddRange(groupMembers.Select(ConvertGroupMemberToScanExcludedUser));
                }
            }

            // Builds the debug text on every call, even when debug logging is off; with large
            // groups this costs time.
            string resultString = result
                .Select(user => string.Format("({0}, {1})", user.Email, user.LegacyExchangeDn))
                .JoinToString("; ");
            Arguments.Logger.Write(EventSeverity.Verbose, string.Format("ExpandAdItem Parsing entry {0}: objects: {1}",
                itemGuid, resultString));
            return result;
        }

        /// <summary>
        /// Gets the cached parsed exclusion set.
        /// </summary>
        protected TGroupExpandedUserScanExclusionSubset GetCachedParsedExclusionSet()
        {
            // Read the volatile field once into a local so the null check and the return see the
            // same instance.
            var groupExpandedScanExclusionSubset = _cachedExpandedScanExclusionSubset;
            if (groupExpandedScanExclusionSubset == null)
            {
                // Two threads that find the cache empty at the same time may both expand; the last
                // write wins and both results are equivalent.
                var newScanExclusionSubset = ReloadExpandedUserScanExclusionSubset();
                _cachedExpandedScanExclusionSubset = newScanExclusionSubset;
                return newScanExclusionSubset;
            }

            return groupExpandedScanExclusionSubset;
        }

        protected TGroupExpandedUserScanExclusionSubset CreateTargetSubset()
        {
            return Arguments.SubsetTypeManager.CreateObject<TGroupExpandedUserScanExclusionSubset>();
        }

        protected void ExpandUsersToTargetList(IList<IScanExcludedItem> sourceList,
            ICollection<IExpandedScanExcludedItem> targetList)
        {
            // Add non-AD ones as plain text users
            targetList.AddRange(sourceList
                .Where(item => !ScanExcludedItemHelper.IsAdVerified(item))
                .Select(item => ConvertRawToScanExcludedUser(item.RawExclusionValue)));

            // Add the AD ones converted and expanded
            targetList.AddRange(sourceList
                .Where(item => ScanExcludedItemHelper.IsAdVerified(item))
                .SelectMany(item => ExpandAdItem(item.ItemGuid, item.IsContainer), (item, itemMember) => itemMember)
                );
        }

        /// <summary>
        /// Updates the cache if obsolete.
        /// </summary>
        private void UpdateCacheIfObsolete()
        {
            // The reload runs before the null check, so a refresh that comes before the first load
            // still does the directory lookups.
            TGroupExpandedUserScanExclusionSubset newSubset = ReloadExpandedUserScanExclusionSubset();
            // Nothing has been loaded yet, so there is nobody to notify; the first Load will build
            // the set itself.
            if (_cachedExpandedScanExclusionSubset == null)
            {
                return;
            }

            _cachedExpandedScanExclusionSubset = newSubset;
            // Only listeners for this provider's settings type are told to reload.
            NotifySubsetChanged();
        }

        private TGroupExpandedUserScanExclusionSubset ReloadExpandedUserScanExclusionSubset()
        {
            var newSubset = CreateTargetSubset();

            Arguments.Logger.Write(EventSeverity.Verbose, "ReloadExpandedUserScanExclusionSubset()");

            ExpandExclusionList(newSubset);

            return newSubset;
        }

        /// <summary>
        /// Convert the email of an AD entry to a scan excluded user.
        /// </summary>
        /// <param name="groupMember"></param>
        private IExpandedScanExcludedItem ConvertGroupMemberToScanExcludedUser(GroupMember groupMember)
        {
            IExpandedScanExcludedItem expandedScanExcludedItem = Arguments.SubsetTypeManager.CreateObject<IExpandedScanExcludedItem>();
            expandedScanExcludedItem.LegacyExchangeDn = groupMember.LegacyExchangeDn;
            expandedScanExcludedItem.Email = groupMember.Email;
            expandedScanExcludedItem.DisplayName = groupMember.DisplayName;

            return expandedScanExcludedItem;
        }

        /// <summary>
        /// Notifies the subset changed.
        /// </summary>
        private void NotifySubsetChanged()
        {
            Arguments.SubsetUpdatedEventRaiser.RaiseSubsetUpdatedEvent((type) =>
            {
                // Matches on the exact settings type, so listeners for other subset types are not
                // reloaded.
                return type == SettingsType;
            });
        }
    }
}
