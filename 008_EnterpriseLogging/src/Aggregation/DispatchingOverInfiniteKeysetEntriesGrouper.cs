/*
 * Routes each entry to a grouper chosen by a key taken from the entry, creating groupers on demand
 * for an open-ended set of keys. Groupers not used within the obsolescence period are disposed.
 * Groupers sit in a linked list ordered by last use, oldest first: every lookup moves the hit to
 * the end with a fresh UTC timestamp. That ordering lets cleanup stop at the first grouper still
 * in use. All list access happens under one lock, and Dispose marks the instance and disposes
 * every remaining grouper outside that lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common;

namespace Enterprise.Logging.Aggregation
{
	public sealed class DispatchingOverInfiniteKeysetEntriesGrouper<TKey, TEntry> : IEntriesGrouper<TEntry>
	{
		public DispatchingOverInfiniteKeysetEntriesGrouper(
			Func<TKey, IEntriesGrouper<TEntry>> grouperFactory,
			Func<TEntry, TKey> keyExtractor,
			ICurrentTimeProvider currentTimeProvider,
			TimeSpan grouperObsolencePeriod)
		{
			_grouperFactory = grouperFactory;
			_keyExtractor = keyExtractor;
			_currentTimeProvider = currentTimeProvider;
			_grouperObsolensePeriod = grouperObsolencePeriod;
		}

		public void Add(TEntry item)
		{
			GetEntriesGrouper(_keyExtractor(item)).Add(item);
		}

		public void Dispose()
		{
			StampedGrouper[] groupersSnapshot;
			lock (_sync)
			{
				_disposed = true;
				groupersSnapshot = _groupers.ToArray();
			}
			foreach (var grouper in groupersSnapshot)
			{
				grouper.Dispose();
			}
		}

		/// <summary>
		/// The factory runs outside the lock, once per call. When the key already has a grouper,
		/// the unused candidate is disposed after the lock is released. The disposed flag is
		/// checked under the same lock in which Dispose sets it.
		/// </summary>
		private IEntriesGrouper<TEntry> GetEntriesGrouper(TKey key)
		{
			var newGrouper = new StampedGrouper(_grouperFactory(key), _currentTimeProvider.GetCurrentUtcTime(), key);
			IEntriesGrouper<TEntry> existingGrouper;
			lock (_sync)
			{
				Guard.CheckDisposed(_disposed, this);
				CleanupObsoleteGroupers();
				var grouperNode = _groupers.Find(newGrouper);
				if (grouperNode == null)
				{
					_groupers.AddLast(newGrouper);
					return newGrouper.Grouper;
				}
				existingGrouper = RestampGrouper(grouperNode).Grouper;
			}
			// The two lines below are separated from the lines above as they dispose a temporary object, thus they don't change the state of our object. 
			newGrouper.Dispose();
			return existingGrouper;
		}

		/// <summary>
		/// The stamped wrapper is replaced rather than changed, so the same inner grouper moves to
		/// the end of the list with the new time.
		/// </summary>
		private StampedGrouper RestampGrouper(LinkedListNode<StampedGrouper> grouperNode)
		{
			var restampedGrouper = StampedGrouper.CreateRestamped(grouperNode.Value, _currentTimeProvider.GetCurrentUtcTime());
			_groupers.Remove(grouperNode);
			_groupers.AddLast(restampedGrouper);
			return restampedGrouper;
		}

		/// <summary>
		/// Stops at the first grouper that is not obsolete, relying on the oldest-first order. With
		/// a five-minute period, key A used at minute 0 and key B at minute 3, an add at minute 6
		/// disposes A (6 − 0 &gt; 5) and keeps B (6 − 3 = 3).
		/// </summary>
		private void CleanupObsoleteGroupers()
		{
			while (_groupers.Any() && IsGrouperObsolete(_groupers.First.Value))
			{
				_groupers.First.Value.Dispose();
				_groupers.RemoveFirst();
			}
		}

		private bool IsGrouperObsolete(StampedGrouper grouper)
		{
			return _currentTimeProvider.GetCurrentUtcTime() - grouper.TimeStamp > _grouperObsolensePeriod;
		}

		bool _disposed;
		readonly Func<TKey, IEntriesGrouper<TEntry>> _grouperFactory;
		readonly Func<TEntry, TKey> _keyExtractor;
		readonly ICurrentTimeProvider _currentTimeProvider;
		readonly TimeSpan _grouperObsolensePeriod;
		readonly object _sync = new object();
		readonly LinkedList<StampedGrouper> _groupers = new LinkedList<StampedGrouper>();

		private sealed class StampedGrouper : IEquatable<StampedGrouper>, IDisposable
		{
			readonly TKey _key;

			public StampedGrouper(IEntriesGrouper<TEntry> grouper, DateTime timeStamp, TKey key)
			{
				Grouper = grouper;
				TimeStamp = timeStamp;
				_key = key;
			}

			public IEntriesGrouper<TEntry> Grouper { get; private set; }

			public DateTime TimeStamp { get; private set; }

			public static StampedGrouper CreateRestamped(StampedGrouper stampedGrouper, DateTime timeStamp)
			{
				return new StampedGrouper(stampedGrouper.Grouper, timeStamp, stampedGrouper._key);
			}

			public bool Equals(StampedGrouper other)
			{
				return other != null && other._key.Equals(_key);
			}

			public override int GetHashCode()
			{
				return _key.GetHashCode();
			}

			public void Dispose()
			{
				Grouper.Dispose();
			}
		}
	}
}
