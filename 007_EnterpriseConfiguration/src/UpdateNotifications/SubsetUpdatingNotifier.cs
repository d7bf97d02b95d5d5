/*
 * Keeps two registries of handlers keyed by subset type in synchronized collections: one for
 * updated events, whose handlers take no argument, and one for updating events, whose handlers
 * receive the new value. Subscribing adds a handler to the list for its type and returns a
 * disposable that removes it again. Updated events select keys with a caller-supplied predicate
 * and collect handler failures. Updating events derive the key from the new value and let a
 * handler exception propagate at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Patterns;
using Enterprise.Common.Threading.SynchronizedCollections;

namespace Enterprise.Configuration.UpdateNotifications
{
	/// <summary>
	/// Способ подписки в АРМе1.1 - ручной.
	/// </summary>
	public sealed class SubsetUpdatingNotifier : ISubsetUpdatesEventSource, ISubsetUpdatedEventRaiser
	{
		public ISubsetUpdatingSubscription SubscribeToSubsetUpdatingEvent(Type subsetType, Action<object> subsetUpdatingEventHandler)
		{
			return SubscribeToSubsetStatusChangedEvent(_subsetUpdatingStatusObservers, subsetType, subsetUpdatingEventHandler);
		}

		public ISubsetUpdatingSubscription SubscribeToSubsetUpdatedEvent(Type subsetType, Action observer)
		{
			return SubscribeToSubsetStatusChangedEvent(_subsetUpdatedStatusObservers, subsetType, observer);
		}


		public void RaiseSubsetUpdatedEvent(Func<Type, Boolean> subsetSelector)
		{
			var exceptions = new List<Exception>();
			
			// Keys are filtered by the selector, so one call can notify handlers registered under
			// several types.
			foreach (var subsetStatusObserver in _subsetUpdatedStatusObservers
				.Where(subsetStatusObserverPair => subsetSelector(subsetStatusObserverPair.Key))
				.SelectMany(subsetStatusObserverPair => subsetStatusObserverPair.Value))
			{
				// Exceptions handed to exceptions.Add are gathered and thrown together as one
				// AggregateException once the loop ends.
				subsetStatusObserver.CriticalExceptionSafeHandle(exceptions.Add);
			}

			if (exceptions.Any())
				throw new Enterprise.Common.AggregateException("At least one of SubsetUpdatedEvent handlers raised an exception", exceptions.ToArray());
		}

		public void RaiseSubsetUpdatingEvent(Object newSubsetValue)
		{
			// Each key is compared with what GetImplementedInterface returns for the value's
			// runtime type, not with the runtime type itself. newSubsetValue must not be null,
			// since GetType is called on it.
			foreach (var statusObserver in _subsetUpdatingStatusObservers
				.Where(subsetStatusObserverPair => IsInterfaceImplementedBySubset(subsetStatusObserverPair.Key, newSubsetValue.GetType()))
				.SelectMany(subsetStatusObserverPair => subsetStatusObserverPair.Value))
			{
				// Handlers are called directly, so an exception from one skips the rest.
				statusObserver(newSubsetValue);
			}
		}

		private Boolean IsInterfaceImplementedBySubset(Type interfaceType, Type subsetType)
		{
			return _subsetTypeManager.GetImplementedInterface(subsetType) == interfaceType;
		}

		private static ISubsetUpdatingSubscription SubscribeToSubsetStatusChangedEvent<TStatusChangedHandler>(
			SynchronizedDictionary<Type, SynchronizedList<TStatusChangedHandler>> observers,
			Type subsetType,
			TStatusChangedHandler statusChangedHandler)
		{
			new { subsetType, statusChangedHandler }.CheckValuesNotNull();
			
			// The list for a type is created on its first subscriber and is never taken out of the
			// dictionary, which lets the unsubscribe lambda use the indexer safely.
			observers.GetOrCreateValue(subsetType, () => new SynchronizedList<TStatusChangedHandler>()).Add(statusChangedHandler);

			// Disposing looks the list up again by type and removes this handler from it.
			return new SubsetUpdatingSubscription(() => observers[subsetType].Remove(statusChangedHandler));
		}

		private readonly SynchronizedDictionary<Type, SynchronizedList<Action>> _subsetUpdatedStatusObservers = new SynchronizedDictionary<Type, SynchronizedList<Action>>();
		private readonly SynchronizedDictionary<Type, SynchronizedList<Action<object>>> _subsetUpdatingStatusObservers = new SynchronizedDictionary<Type, SynchronizedList<Action<object>>>();

		/// <summary>
		/// Used only by RaiseSubsetUpdatingEvent to map a value's runtime type to the interface its
		/// subscribers registered under.
		/// </summary>
		private readonly SubsetTypeManager _subsetTypeManager = new SubsetTypeManager();


		private sealed class SubsetUpdatingSubscription : ISubsetUpdatingSubscription
		{
			public SubsetUpdatingSubscription(Action unsubscribe)
			{
				_unsubscribe = unsubscribe;
			}


			public void Dispose()
			{
				_unsubscribe();
			}

			private readonly Action _unsubscribe;
		}
	}
}
