using System;

namespace Enterprise.Configuration.UpdateNotifications
{
	/// <summary>
	/// A subscription to subset updates; disposing it unsubscribes.
	/// </summary>
	public interface ISubsetUpdatingSubscription : IDisposable
	{
	}
}
