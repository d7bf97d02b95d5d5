namespace ClusterAwareness.Interfaces
{
	/// <summary>
	/// Whether Exchange runs on one server or on a cluster of them.
	/// </summary>
	public enum ClusterType
	{
		SingleServer,
		Clustered
	}
}
