/*
 * Keeps an array of expanded DLP policies that readers fetch without locking and that is rebuilt
 * from the loaded policy subset. A rebuild is queued whenever the policy subset type raises its
 * updated event. After a subclass calls StartUpdateCacheJob, rebuilds are also queued on a
 * periodic job that starts immediately. Rebuilds run through a queued executer created over the
 * queue from CreateMaximumOneElementQueue, and each rebuild replaces the array reference as a
 * whole. Subclasses supply ExpandDlpPolicy, which turns one policy into its expanded form.
 */
using System;
using System.Linq;
using Enterprise.Common.Aspects;
using Enterprise.Common.Collections;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;

namespace Enterprise.Configuration.Subsets.Dlp
{
	[Concurrent]
	public abstract class ExpandedDlpPoliciesProviderWithCaching<TPolicy, TPolicyCollectionSubset, TExpandedPolicy> : IExpandedDlpPoliciesProvider<TExpandedPolicy>, IDisposable
		where TPolicy : IDlpPolicy
		where TPolicyCollectionSubset : IDlpPolicySubset<TPolicy>
	{
		private readonly ExpandedDlpPoliciesProviderArguments _arguments;
		private ICancelableDelayedJob _updateCacheJob;
		private readonly IJobExecuter _queuedCacheUpdateExecuter;

		/// <summary>
		/// The field is volatile so that readers see the latest array reference. It starts empty,
		/// so GetExpandedPolicies returns no policies until the first rebuild finishes.
		/// </summary>
		private volatile TExpandedPolicy[] _cachedExpandedDlpPolicies = new TExpandedPolicy[0];

		protected ExpandedDlpPoliciesProviderWithCaching(ExpandedDlpPoliciesProviderArguments arguments)
		{
			_arguments = arguments;

			_arguments.SubsetUpdatedEventSource.SubscribeToSubsetUpdatedEvent(typeof(TPolicyCollectionSubset), QueueUpdateCacheJob);
			_queuedCacheUpdateExecuter = _arguments.QueuedJobExecuterFactory.CreateQueuedJobExecuter(BlockingQueue<Job>.CreateMaximumOneElementQueue());
		}

        protected abstract TExpandedPolicy ExpandDlpPolicy(TPolicy dlpPolicy);

		public TExpandedPolicy[] GetExpandedPolicies()
		{
			return _cachedExpandedDlpPolicies;
		}

		public void Dispose()
		{
			_updateCacheJob.Cancel();
			_queuedCacheUpdateExecuter.Dispose();
		}

		protected Guid[] ExpandAdGroupRecursivelyToAdUserGuids(Guid groupGuid)
		{
			return _arguments.GroupMembersProvider.GetGroupUsers(groupGuid)
				.Select(item => item.ObjectGuid)
				.ToArray();
		}

		protected void StartUpdateCacheJob()
		{
			_updateCacheJob = _arguments.JobExecuter.StartPeriodicJobNow(_arguments.PolicyCacheUpdatePeriod, QueueUpdateCacheJob);
		}

		protected void QueueUpdateCacheJob()
		{
			_arguments.SupportInformationLogger.Log("Policy cache update is started");
			
            _queuedCacheUpdateExecuter.Add(UpdateCache);
		}

		private void UpdateCache()
		{
			_cachedExpandedDlpPolicies = CreateExpandedDlpPolicies();
			_arguments.Logger.Write(PolicyCacheEvents.PolicyCacheWasReset);
		}

		private TExpandedPolicy[] CreateExpandedDlpPolicies()
		{
			// The subset is loaded again on each rebuild, and its items are expanded in order.
			return _arguments.ConfigurationLoader.Load<TPolicyCollectionSubset>().Items.Select(ExpandDlpPolicy).ToArray();
		}
	}
}
