/*
 * Generic overloads that subscribe under typeof(TSubset) instead of taking a Type argument.
 */
using System;

namespace Enterprise.Configuration.UpdateNotifications
{
	public static class SubsetUpdatedEventSourceExtensions
	{
		public static ISubsetUpdatingSubscription SubscribeToSubsetUpdatingEvent<TSubset>(this ISubsetUpdatingEventSource subsetUpdatedEventSource, Action<TSubset> subsetUpdatingEventHandler)
		{
			return subsetUpdatedEventSource.SubscribeToSubsetUpdatingEvent(
				typeof(TSubset),
				subset => subsetUpdatingEventHandler((TSubset)subset));
		}

		public static ISubsetUpdatingSubscription SubscribeToSubsetUpdatedEvent<TSubset>(this IAfterSubsetUpdatedEventSource subsetUpdatedEventSource, Action subsetUpdatingEventHandler)
		{
			return subsetUpdatedEventSource.SubscribeToSubsetUpdatedEvent(typeof(TSubset), subsetUpdatingEventHandler);
		}
	}
}
