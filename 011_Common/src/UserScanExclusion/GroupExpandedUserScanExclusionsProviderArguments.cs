/*
 * Bundles the collaborators that the group-expanded exclusion provider needs into one immutable
 * object. The constructor stores each argument as given, and every property has a private setter
 * that only the constructor assigns. The base provider reads these members to create subset
 * objects, raise update events, look up directory members and proxy addresses, read the raw
 * exclusion settings, schedule refreshes and log.
 */
using System;
using Common.ActiveDirectoryProviders;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Enterprise.Configuration;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.UpdateNotifications;

namespace Common.UserScanExclusion
{
    public sealed class GroupExpandedUserScanExclusionsProviderArguments<TUserScanExclusionSubset>
        where TUserScanExclusionSubset : class 
    {
        /// <summary>
        /// Arguments are stored without null checks, so a null here only surfaces when the provider
        /// uses that member.
        /// </summary>
        public GroupExpandedUserScanExclusionsProviderArguments(ISubsetTypeManager subsetTypeManager,
                                                                ISubsetUpdatedEventRaiser subsetUpdatedEventRaiser,
                                                                IRenviliaGroupMembersProvider groupMembersProvider,
                                                                IMemberEmailsProvider memberEmailsProvider,
                                                                PersistedValueHolder<TUserScanExclusionSubset> userScanExclusionSubsetHolder,
                                                                IDelayedJobExecuter delayedJobExecuter,
                                                                IComponentLogger logger,
                                                                TimeSpan cacheInvalidationTimeout)
        {
            SubsetTypeManager = subsetTypeManager;
            SubsetUpdatedEventRaiser = subsetUpdatedEventRaiser;
            GroupMembersProvider = groupMembersProvider;
            MemberEmailsProvider = memberEmailsProvider;
            UserScanExclusionSubsetHolder = userScanExclusionSubsetHolder;
            DelayedJobExecuter = delayedJobExecuter;
            Logger = logger;
            CacheInvalidationTimeout = cacheInvalidationTimeout;
        }

        public ISubsetTypeManager SubsetTypeManager { get; private set; }
        public ISubsetUpdatedEventRaiser SubsetUpdatedEventRaiser { get; private set; }
        public IRenviliaGroupMembersProvider GroupMembersProvider { get; private set; }
        public IMemberEmailsProvider MemberEmailsProvider { get; private set; }
        /// <summary>
        /// Its ValueChanged event triggers a cache rebuild in the provider, and its Value holds the
        /// raw exclusion settings that are read during expansion.
        /// </summary>
        public PersistedValueHolder<TUserScanExclusionSubset> UserScanExclusionSubsetHolder { get; private set; }
        public IDelayedJobExecuter DelayedJobExecuter { get; private set; }
        public IComponentLogger Logger { get; private set; }

        /// <summary>
        /// Passed to StartPeriodicJob as the period of the provider's background cache rebuild.
        /// </summary>
        public TimeSpan CacheInvalidationTimeout { get; private set; }
    }
}
