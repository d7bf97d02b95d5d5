using System;

namespace Enterprise.Configuration.UpdateNotifications
{
	/// <summary>
	/// Tells its subscribers the new value of a subset that is being updated.
	/// </summary>
	public interface ISubsetUpdatingEventSource
	{
		ISubsetUpdatingSubscription SubscribeToSubsetUpdatingEvent(Type subsetType, Action<object> subsetUpdatingEventHandler);
	}
}
