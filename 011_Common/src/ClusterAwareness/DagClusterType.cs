/*
 * Two cluster kinds, of which None is the default value, 0.
 */
namespace ClusterAwareness.Interfaces
{
	public enum DagClusterType
	{
		None,
		DagCluster
	}
}
