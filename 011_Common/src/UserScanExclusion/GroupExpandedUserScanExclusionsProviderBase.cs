/*
 * Serves a read-only settings subset in which exclusion entries are expanded into individual
 * users, rebuilding it from raw settings and keeping the result in a cache. Load takes the cached
 * subset, building it lazily on first use, and copies its contents into a fresh subset object. A
 * subclass fills each rebuild through ExpandExclusionList, using ConvertRawToScanExcludedUser for
 * plain values and ExpandAdItem for directory objects. Raw settings changes and a periodic job
 * both trigger a rebuild that replaces the cache and raises an update event for SettingsType, but
 * only after the cache has been filled once.
 */
using Common.ActiveDirectoryProviders;
using Configuration.SecurityForExchange.ScanExcludedItem;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets;

namespace Common.UserScanExclusion
{
    /// <summary>
    /// Provides ability to get structure for using it by the reputation network client
    /// </summary>
    /// <typeparam name="TUserScanExclusionSubset">Settings with user exclusion from AV scan</typeparam>
    /// <typeparam name="TGroupExpandedUserScanExclusionSubset">New settings with expanded user exclusions from AV scan</typeparam>
    public abstract class GroupExpandedUserScanExclusionsProviderBase<TUserScanExclusionSubset, TGroupExpandedUserScanExclusionSubset>
        : ISubsetStorage, IDisposable
        where TUserScanExclusionSubset : class
        where TGroupExpandedUserScanExclusionSubset : class, IEntityListSettings<IExpandedScanExcludedItem>
    {
        // Cached TGroupExpandedUserScanExclusionSubset instance
        private volatile TGroupExpandedUserScanExclusionSubset _cachedExpandedScanExclusionSubset;
        private readonly ICancelableDelayedJob _updateCacheJob;

        /// <summary>
        /// The method provide expanding user exclusion settings to settings to be used by the reputation network client
        /// </summary>
        /// <param name="result">The settings to be filled</param>
        protected abstract void ExpandExclusionList(TGroupExpandedUserScanExclusionSubset result);

        protected GroupExpandedUserScanExclusionsProviderBase(GroupExpandedUserScanExclusionsProviderArguments<TUserScanExclusionSubset> arguments)
        {
            Arguments = arguments;
            Arguments.UserScanExclusionSubsetHolder.ValueChanged += UpdateCacheIfObsolete;

            // Both the ValueChanged handler and this periodic job rebuild the cache, and Dispose
            // cancels the job.
            _updateCacheJob = Arguments.DelayedJobExecuter.StartPeriodicJob(arguments.CacheInvalidationTimeout,
                                                                            UpdateCacheIfObsolete);
        }

        public SubsetLoadingResult Load()
        {
            var result = CreateTargetSubset();
            // On the first call this builds the cache synchronously, and later calls reuse it
            // until a refresh replaces it.
            var groupExpandedSettings = GetCachedParsedExclusionSet();

            result.Enabled = groupExpandedSettings.Enabled;

            if (result.Enabled)
            {
                // Auto generate
                //
                result.List.AddRange(groupExpandedSettings.List);
            }

            return new SubsetLoadingResult(result);
        }

        /// <summary>
        /// The expanded subset is generated from other settings and cannot be written back.
        /// </summary>
        public void Save(object settings)
        {
            throw new NotSupportedException();
        }

        public Type SettingsType
        {
            get { return typeof(TGroupExpandedUserScanExclusionSubset); }
        }

        protected GroupExpandedUserScanExclusionsProviderArguments<TUserScanExclusionSubset> Arguments { get; }

        public void Dispose()
        {
            _updateCacheJob.Cancel();
        }

        /// <summary>
        /// Used for entries that are not directory objects: the raw value becomes the legacy DN,
        /// email, display name and mailbox folder name alike, so a value "x" fills all four fields
        /// with "x".
        /// </summary>
        protected IExpandedScanExcludedItem ConvertRawToScanExcludedUser(string value)
        {
            var result = Arguments.SubsetTypeManager.CreateObject<IExpandedScanExcludedItem>();

            // Required by the reputation network client
            // 
            result.LegacyExchangeDn = result.Email = result.DisplayName = result.MailboxFolderName = value;

            return result;
        }

        protected IEnumerable<IExpandedScanExcludedItem> ExpandAdItem(Guid itemGuid, bool isContainer)
        {
            var result = new List<IExpandedScanExcludedItem>();

            ReadOnlyCollection<GroupMember> adGroupMembers;
            // Proxy addresses of the object itself are added first, and for a container its group
            // members follow, with no duplicate removal. If both lookups fail, the result is
            // empty.
            if (Arguments.MemberEmailsProvider.TryGetProxyAddressesByGuid(itemGuid, out adGroupMembers))
            {
                result.AddRange(adGroupMembers.Select(ConvertGroupMemberToScanExcludedUser));
            }

            if (isContainer &&
                Arguments.GroupMembersProvider.TryGetGroupMembers(itemGuid, out adGroupMembers))
            {
                result.AddRange(adGroupMembers.Select(ConvertGroupMemberToScanExcludedUser));
            }

            // Logs each found object as (email, legacy DN), joined by "; ", so two members give
            // "(a, x); (b, y)".
            Arguments.Logger.Write(EventSeverity.Verbose,
                                   string.Format("ExpandAdItem Parsing entry {0}: \r\n\t\t\t\t   objects: {1}",
                                                 itemGuid,
                                                 result.Select(user => "(" + user.Email + ", " + user.LegacyExchangeDn + ")")
                                                       .JoinToString("; ")
                                       ));

            return result;
        }

        private TGroupExpandedUserScanExclusionSubset GetCachedParsedExclusionSet()
        {
            // The volatile field is read once into a local so that the null check and the return
            // see the same instance.
            var cache = _cachedExpandedScanExclusionSubset;

            if (cache != null)
            {
                return cache;
            }

            cache = ReloadExpandedUserScanExclusionSubset();
            _cachedExpandedScanExclusionSubset = cache;

            return cache;
        }

        private void UpdateCacheIfObsolete()
        {
            // The rebuild runs before the null check, so a refresh fired before the first Load
            // does its work but keeps nothing, and the first Load then builds the cache itself.
            var newGroupExpanded = ReloadExpandedUserScanExclusionSubset();
            var oldGroupExpanded = _cachedExpandedScanExclusionSubset;    // reference copy. set by reference

            if (oldGroupExpanded == null)
            {
                // This filter will be looked up when first loaded, just ignore
                //
                return;
            }

            // Mark new expanded subset as received
            _cachedExpandedScanExclusionSubset = newGroupExpanded;

            // Subscribers are told to reload, and their Load then returns the newly stored subset.
            NotifySubsetChanged();
        }

        private TGroupExpandedUserScanExclusionSubset CreateTargetSubset() =>
            Arguments.SubsetTypeManager.CreateObject<TGroupExpandedUserScanExclusionSubset>();

        private TGroupExpandedUserScanExclusionSubset ReloadExpandedUserScanExclusionSubset()
        {
            // Each rebuild starts from a new empty subset, so entries from the previous cache
            // never carry over.
            var result = CreateTargetSubset();
            var log = Arguments.Logger;

            log.Write(EventSeverity.Verbose, "ReloadExpandedUserScanExclusionSubset()");
            ExpandExclusionList(result);

            return result;
        }

        /// <summary>
        /// Unlike ConvertRawToScanExcludedUser, this leaves MailboxFolderName unset.
        /// </summary>
        private IExpandedScanExcludedItem ConvertGroupMemberToScanExcludedUser(GroupMember groupMember)
        {
            var result = Arguments.SubsetTypeManager.CreateObject<IExpandedScanExcludedItem>();

            // Required by the reputation network client
            // 
            result.LegacyExchangeDn = groupMember.LegacyExchangeDn;
            result.Email = groupMember.Email;
            result.DisplayName = groupMember.DisplayName;

            return result;
        }

        private void NotifySubsetChanged()
        {
            // The predicate limits the event to subsets whose type equals SettingsType.
            Arguments.SubsetUpdatedEventRaiser.RaiseSubsetUpdatedEvent(type => type == SettingsType);
        }
    }
}
