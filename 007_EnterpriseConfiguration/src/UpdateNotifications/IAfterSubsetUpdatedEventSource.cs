using System;

namespace Enterprise.Configuration.UpdateNotifications
{
	/// <summary>
	/// Tells its subscribers that a subset was updated.
	/// </summary>
	public interface IAfterSubsetUpdatedEventSource
	{
		ISubsetUpdatingSubscription SubscribeToSubsetUpdatedEvent(Type subsetType, Action subsetUpdatedEventHandler);
	}
}
