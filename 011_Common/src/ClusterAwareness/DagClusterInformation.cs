namespace ClusterAwareness.Interfaces
{
	/// <summary>
	/// The Database Availability Group (DAG) that this server is a member of, if any.
	/// </summary>
	public sealed class DagClusterInformation
	{
		public static readonly DagClusterInformation NoDag = new DagClusterInformation(DagClusterType.None, string.Empty);

		public DagClusterInformation(DagClusterType clusterType, string name)
		{
			ClusterType = clusterType;
			Name = name;
		}

		public DagClusterType ClusterType { get; }

		public string Name { get; }

		public bool IsPresent
		{
			get { return ClusterType != DagClusterType.None; }
		}
	}
}
