/*
 * Checks the cached list of expanded DLP policies that the provider under test builds from a
 * policy subset. The loader builds that subset from its Names array on every load. The executer
 * holds delayed jobs until RunPending, so each periodic rebuild can be stepped by hand. The update
 * event source keeps the handler that the provider registers and calls it on Raise. Because the
 * factory's executer runs each job inside Add, an update rebuilds the cache before Raise returns.
 * All three tests share one provider built in the constructor, with a ten-minute period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.UpdateNotifications;
using Xunit;
using static Security.Tests.PendingDelayedJobs;

namespace Security.Tests
{
    /// <summary>
    /// The cache of expanded DLP policies: empty until first rebuilt; rebuilt from the policy subset at once when
    /// started, each period after, and whenever the policy subset is updated; disposing stops the periodic rebuild.
    /// </summary>
    public sealed class ExpandedDlpPoliciesCacheTests
    {
        /// <summary>
        /// Queued jobs wait in Pending with their Delay until RunPending runs them, so no rebuild
        /// happens on its own.
        /// </summary>
        private readonly Executer _executer = new Executer();
        private readonly UpdatedEvents _updatedEvents = new UpdatedEvents();
        private readonly Loader _loader = new Loader();
        private readonly Provider _provider;

        public ExpandedDlpPoliciesCacheTests()
        {
            // Names is read on every Load, so a change between rebuilds shows up in the next one;
            // with "finance" the cache becomes "expanded finance".
            _loader.Names = new[] { "finance" };
            // The ten-minute period here is the Delay asserted for the follow-up job. The
            // synchronous factory makes work queued through it run inside the call that queues it.
            _provider = new Provider(new ExpandedDlpPoliciesProviderArguments(
                null, _executer, _updatedEvents, new SynchronousExecuterFactory(), TimeSpan.FromMinutes(10), new Logger(), new Logger(), _loader));
        }

        /// <summary>
        /// Gives the generic provider and the loader one concrete subset type; the loader fails on
        /// any other.
        /// </summary>
        public interface IPolicies : IDlpPolicySubset<IDlpPolicy>
        {
        }

        [Fact]
        public void TheCacheIsEmptyUntilStartedThenRebuiltAtOnceAndEachPeriod()
        {
            // Nothing has been loaded before the first rebuild, so the cache is empty rather than
            // null.
            Assert.Empty(_provider.GetExpandedPolicies());

            _provider.Start();
            // Start queues exactly one job, and its zero delay makes the first rebuild immediate.
            var first = Assert.Single(_executer.Pending);
            Assert.Equal(TimeSpan.Zero, first.Delay);
            _executer.RunPending();
            Assert.Equal(new[] { "expanded finance" }, _provider.GetExpandedPolicies());

            // The names change before the follow-up job runs, so its rebuild must load afresh
            // rather than reuse the first subset.
            _loader.Names = new[] { "finance", "hr" };
            // After the first run exactly one follow-up job waits, with Delay equal to the
            // ten-minute period given to the constructor.
            Assert.Equal(TimeSpan.FromMinutes(10), Assert.Single(_executer.Pending).Delay);
            _executer.RunPending();
            Assert.Equal(new[] { "expanded finance", "expanded hr" }, _provider.GetExpandedPolicies());
        }

        [Fact]
        public void AnUpdateOfThePolicySubsetRebuildsTheCache()
        {
            _loader.Names = new[] { "legal" };
            // Start is never called, so the handler must have been registered when the provider
            // was built; the rebuild finishes within Raise.
            _updatedEvents.Raise(typeof(IPolicies));

            Assert.Equal(new[] { "expanded legal" }, _provider.GetExpandedPolicies());
        }

        [Fact]
        public void DisposingStopsThePeriodicRebuild()
        {
            _provider.Start();
            _executer.RunPending();

            // Before this call the follow-up job is pending; disposing has to take it away.
            _provider.Dispose();

            Assert.Empty(_executer.Pending);
        }

        private sealed class Provider : ExpandedDlpPoliciesProviderWithCaching<IDlpPolicy, IPolicies, string>
        {
            public Provider(ExpandedDlpPoliciesProviderArguments arguments)
                : base(arguments)
            {
            }

            /// <summary>
            /// Exposes the protected start so the tests can trigger the first rebuild.
            /// </summary>
            public void Start() => StartUpdateCacheJob();

            /// <summary>
            /// Each policy maps to "expanded " plus its name, so the cache lists names in the
            /// loader's order.
            /// </summary>
            protected override string ExpandDlpPolicy(IDlpPolicy dlpPolicy) => "expanded " + dlpPolicy.Name;
        }

        private sealed class Loader : IConfigurationLoader
        {
            private readonly SubsetTypeManager _typeManager = new SubsetTypeManager();

            public string[] Names = new string[0];

            public object Load(Type subsetInterface)
            {
                // Any other requested subset type fails the test at once.
                Assert.Equal(typeof(IPolicies), subsetInterface);
                var subset = (IPolicies)_typeManager.CreateObject(typeof(IPolicies));
                foreach (var name in Names)
                {
                    var policy = (IDlpPolicy)_typeManager.CreateObject(typeof(IDlpPolicy));
                    policy.Name = name;
                    subset.Items.Add(policy);
                }

                return subset;
            }
        }

        private sealed class UpdatedEvents : IAfterSubsetUpdatedEventSource
        {
            private readonly Dictionary<Type, Action> _handlers = new Dictionary<Type, Action>();

            /// <summary>
            /// Keeps one handler per subset type; a later subscription for the same type replaces
            /// the earlier one.
            /// </summary>
            public ISubsetUpdatingSubscription SubscribeToSubsetUpdatedEvent(Type subsetType, Action subsetUpdatedEventHandler)
            {
                _handlers[subsetType] = subsetUpdatedEventHandler;
                return null;
            }

            /// <summary>
            /// The Dictionary indexer throws KeyNotFoundException when no handler is registered for
            /// the type.
            /// </summary>
            public void Raise(Type subsetType) => _handlers[subsetType]();
        }

        /// <summary>Runs each job as it is added.</summary>
        private sealed class SynchronousExecuterFactory : IQueuedJobExecuterFactory
        {
            /// <summary>
            /// The queue is ignored; every job runs on the calling thread inside Add.
            /// </summary>
            public IJobExecuter CreateQueuedJobExecuter(IBlockingQueue<Job> queue) => new SynchronousExecuter();

            private sealed class SynchronousExecuter : IJobExecuter
            {
                public void Add(Job job) => job.Action();

                public void Dispose()
                {
                }
            }
        }

        /// <summary>
        /// Accepts all logging calls and discards them, so logging has no effect on the results.
        /// </summary>
        private sealed class Logger : IComponentLogger<PolicyCacheEvents>, ISupportInformationLogger
        {
            public void Write(EventSeverity severity, string eventMessage)
            {
            }

            public void Write(string eventMessage, PolicyCacheEvents eventType)
            {
            }

            public void Log(string message)
            {
            }
        }
    }
}
