/*
 * Bundles several subscriptions so that one Dispose releases them in array order; an exception
 * from one stops the remaining ones from being disposed.
 */
using System.Collections.Generic;
using Enterprise.Common;

namespace Enterprise.Configuration.UpdateNotifications
{
	public sealed class AggregatedSubsetUpdatingSubscription : ISubsetUpdatingSubscription
	{
		public AggregatedSubsetUpdatingSubscription(params ISubsetUpdatingSubscription[] subscriptions)
		{
			_subscriptions = subscriptions;
		}


		public void Dispose()
		{
			foreach (var subscription in _subscriptions)
				subscription.Dispose();
		}

		private readonly IEnumerable<ISubsetUpdatingSubscription> _subscriptions;
	}
}
