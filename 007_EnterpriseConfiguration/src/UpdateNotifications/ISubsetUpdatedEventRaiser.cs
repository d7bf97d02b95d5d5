using System;

namespace Enterprise.Configuration.UpdateNotifications
{
	/// <summary>
	/// Tells the subscribers of the subset types that <c>subsetSelector</c> picks that their subsets were updated.
	/// </summary>
	public interface ISubsetUpdatedEventRaiser
	{
		void RaiseSubsetUpdatedEvent(Func<Type, Boolean> subsetSelector);

		void RaiseSubsetUpdatingEvent(Object newSubsetValue);
	}
}
