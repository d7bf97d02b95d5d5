namespace ClusterAwareness.Interfaces
{
	/// <summary>
	/// Tells how the Exchange server is clustered.
	/// </summary>
	public interface IExchangeClusterStatusProvider
	{
		ExchangeClusterStatus GetExchangeClusterStatus();
	}
}
