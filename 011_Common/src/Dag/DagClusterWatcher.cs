/*
 * Caches the DAG state reported by an inner watcher and refreshes it as a repeating delayed job.
 * The constructor seeds NoDag and then runs the first refresh synchronously. Each refresh
 * schedules the next one after the interval, so polling keeps going for as long as the executer
 * runs jobs.
 */
using System;
using ClusterAwareness.Interfaces;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;

namespace Common.Dag
{
	public sealed class DagClusterWatcher : IDagClusterWatcher
	{
		private readonly IDagClusterWatcher _clusterWatcher;
		private readonly IDelayedJobExecuter _jobExecuter;
		private readonly TimeSpan _intervalBetweenRefreshes;
		private readonly IComponentLogger _logger;

		private DagClusterInformation m_ClusterInformation;
		public DagClusterInformation ClusterInformation
		{
			get
			{
				return m_ClusterInformation;
			}
			private set
			{
				m_ClusterInformation = value;
			}
		}

		public DagClusterWatcher(IComponentLogger logger, IDagClusterWatcher clusterWatcher, IDelayedJobExecuter jobExecuter, TimeSpan intervalBetweenRefreshes)
		{
			_clusterWatcher = clusterWatcher;
			_jobExecuter = jobExecuter;
			_intervalBetweenRefreshes = intervalBetweenRefreshes;
			_logger = logger;
			// Seeding NoDag first means a machine outside any DAG writes no log entry at startup.
			ClusterInformation = DagClusterInformation.NoDag;
			RefreshClusterInformation();
		}

		private void RefreshClusterInformation()
		{
			DagClusterInformation newClusterInformation = _clusterWatcher.ClusterInformation;

			// Uses DagClusterInformation equality, so only a changed state is stored and logged.
			if (!newClusterInformation.Equals(ClusterInformation))
			{
				ClusterInformation = newClusterInformation;
				LogDagStatus();
			}

			_jobExecuter.AddDelayedJob(_intervalBetweenRefreshes, RefreshClusterInformation);
		}

		private void LogDagStatus()
		{
			_logger.Write(EventSeverity.Information, "Dag cluster infogmation:" + ClusterInformation);
		}
	}
}
