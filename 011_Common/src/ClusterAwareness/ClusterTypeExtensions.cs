namespace ClusterAwareness.Interfaces
{
	/// <summary>
	/// Questions about a <see cref="ClusterType"/>.
	/// </summary>
	public static class ClusterTypeExtensions
	{
		public static bool IsClustered(this ClusterType clusterType)
		{
			return clusterType == ClusterType.Clustered;
		}
	}
}
