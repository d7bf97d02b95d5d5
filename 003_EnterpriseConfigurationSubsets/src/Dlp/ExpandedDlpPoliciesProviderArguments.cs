/*
 * Bundles the collaborators and settings that a caching expanded-policy provider needs into one
 * object passed to its constructor. The constructor sets each value once, and each is exposed
 * through a property whose setter is private. Nothing is validated, so null arguments are stored
 * as given. The AutoToString aspect is applied to the class.
 */
using System;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Aspects;
using Enterprise.Common.Collections;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Enterprise.Configuration.UpdateNotifications;

namespace Enterprise.Configuration.Subsets.Dlp
{
    [AutoToString]
    public sealed class ExpandedDlpPoliciesProviderArguments
    {
        public IGroupMembersProvider GroupMembersProvider { get; private set; }
        public IDelayedJobExecuter JobExecuter { get; private set; }
        /// <summary>
        /// The provider subscribes to this source for its policy subset type, so an update triggers
        /// a rebuild outside the periodic schedule.
        /// </summary>
        public IAfterSubsetUpdatedEventSource SubsetUpdatedEventSource { get; private set; }
        public IQueuedJobExecuterFactory QueuedJobExecuterFactory { get; private set; }
        /// <summary>
        /// This is the interval at which the periodic job started by StartUpdateCacheJob queues a
        /// cache rebuild.
        /// </summary>
        public TimeSpan PolicyCacheUpdatePeriod { get; private set; }
        public IComponentLogger<PolicyCacheEvents> Logger { get; private set; }
        public ISupportInformationLogger SupportInformationLogger { get; private set; }
        public IConfigurationLoader ConfigurationLoader { get; private set; }

        public ExpandedDlpPoliciesProviderArguments(
            IGroupMembersProvider groupMembersProvider,
            IDelayedJobExecuter jobExecuter,
            IAfterSubsetUpdatedEventSource subsetUpdatedEventSource,
            IQueuedJobExecuterFactory queuedJobExecuterFactory,
            TimeSpan policyCacheUpdatePeriod,
            IComponentLogger<PolicyCacheEvents> logger,
            ISupportInformationLogger supportInformationLogger,
            IConfigurationLoader configurationLoader)
        {
            GroupMembersProvider = groupMembersProvider;
            JobExecuter = jobExecuter;
            SubsetUpdatedEventSource = subsetUpdatedEventSource;
            QueuedJobExecuterFactory = queuedJobExecuterFactory;
            PolicyCacheUpdatePeriod = policyCacheUpdatePeriod;
            Logger = logger;
            SupportInformationLogger = supportInformationLogger;
            ConfigurationLoader = configurationLoader;
        }
    }
}
