/*
 * Reports NoDag on every read and never consults a directory or inner watcher.
 */
using ClusterAwareness.Interfaces;

namespace Common.Dag
{
	public sealed class DagClusterWatcherStub : IDagClusterWatcher
	{
		public DagClusterInformation ClusterInformation
		{
			get
			{
				return DagClusterInformation.NoDag;
			}
		}
	}
}
