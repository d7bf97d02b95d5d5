namespace ClusterAwareness.Interfaces
{
	/// <summary>
	/// How the Exchange server is clustered.
	/// </summary>
	public sealed class ExchangeClusterStatus
	{
		public ExchangeClusterStatus(ClusterType clusterType)
		{
			ClusterType = clusterType;
		}

		public ClusterType ClusterType { get; }
	}
}
