namespace ClusterAwareness.Interfaces
{
	/// <summary>
	/// Watches whether this Exchange server is a member of a Database Availability Group (DAG).
	/// </summary>
	public interface IDagClusterWatcher
	{
		DagClusterInformation ClusterInformation { get; }
	}
}
