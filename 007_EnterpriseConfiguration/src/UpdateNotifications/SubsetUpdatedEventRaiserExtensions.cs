/*
 * Raises the updated event for one type by passing a selector that matches only that exact Type.
 */
using System;

namespace Enterprise.Configuration.UpdateNotifications
{
	public static class SubsetUpdatedEventRaiserExtensions
	{
		public static void RaiseSubsetUpdatedEvent(this ISubsetUpdatedEventRaiser subsetUpdatedEventRaiser, Type subsetType)
		{
			subsetUpdatedEventRaiser.RaiseSubsetUpdatedEvent(subset => subsetType == subset);
		}
	}
}
