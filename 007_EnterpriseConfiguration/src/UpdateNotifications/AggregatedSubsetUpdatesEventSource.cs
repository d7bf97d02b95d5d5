/*
 * Fans a subscription out to every wrapped event source with the same type and handler. It returns
 * one subscription whose disposal releases all of them.
 */
using System;
using System.Linq;
using Enterprise.Common;

namespace Enterprise.Configuration.UpdateNotifications
{
	public sealed class AggregatedSubsetUpdatesEventSource : ISubsetUpdatesEventSource
	{
		public AggregatedSubsetUpdatesEventSource(ISubsetUpdatesEventSource[] eventSources)
		{
			_eventSources = eventSources;
		}


		public ISubsetUpdatingSubscription SubscribeToSubsetUpdatingEvent(Type subsetType, Action<object> subsetUpdatingEventHandler)
		{
			// ToArray subscribes to each source immediately and exactly once; with no sources, the
			// result is a subscription that releases nothing.
			return new AggregatedSubsetUpdatingSubscription(_eventSources
				.Select(eventSource => eventSource.SubscribeToSubsetUpdatingEvent(subsetType, subsetUpdatingEventHandler))
				.ToArray());
		}

		public ISubsetUpdatingSubscription SubscribeToSubsetUpdatedEvent(Type subsetType, Action subsetUpdatedEventHandler)
		{
			return new AggregatedSubsetUpdatingSubscription(_eventSources
				.Select(eventSource => eventSource.SubscribeToSubsetUpdatedEvent(subsetType, subsetUpdatedEventHandler))
				.ToArray());
		}

		private readonly ISubsetUpdatesEventSource[] _eventSources;
	}
}
