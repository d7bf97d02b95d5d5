using System;
using System.Collections.Generic;

namespace Enterprise.Logging.Aggregation
{
	// this class implements a thread-safe Aggregate - it's thread-safe and has a "collected" state, after entering which 
	// adding is not allowed and any following attempt of adding an entry results in redirecting it to the specified handler

	// this particular approach is chosen to eliminate "terminal" state for many implementing aggregess
	internal sealed class ConcurrentAggregate<T>
	{
		/// <summary>
		/// Adds succeed until the items are collected; after that every item is passed to the
		/// failure action, which runs outside the lock.
		/// </summary>
		public void TryAdd(T item, Action<T> addAtemptFailedAction)
		{
			lock (_lock)
			{
				if (!_collected)
				{
					_entriesList.Add(item);
					return;
				}
			}
			addAtemptFailedAction(item);
		}

		public IEnumerable<T> GetCollectedItems()
		{
			lock (_lock)
			{
				if (_collected)
				{
					throw new InvalidOperationException("GetCollectedItems() may be called only once");
				}
				_collected = true;
				// Returns the list itself, not a copy; it is never changed again because further
				// adds are refused.
				return _entriesList;
			}
		}

		readonly List<T> _entriesList = new List<T>();
		bool _collected;
		readonly object _lock = new object();
	}
}
