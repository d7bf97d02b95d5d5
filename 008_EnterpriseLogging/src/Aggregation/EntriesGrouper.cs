/*
 * Feeds items into the current aggregator. When that aggregator refuses an item, it is disposed
 * and replaced by a fresh one from the factory, and the add is retried.
 */
using System;
using Enterprise.Common;

namespace Enterprise.Logging.Aggregation
{
	public class EntriesGrouper<T> : IEntriesGrouper<T>
	{
		bool _disposed;
		IAggregator<T> _currentAggregator;
		readonly object _invalidateSync = new object();

		public EntriesGrouper(Func<IAggregator<T>> aggregatorFactory)
		{
			_aggregatorFactory = aggregatorFactory;
		}

		public void Add(T item)
		{
			Guard.CheckDisposed(_disposed, this);
			AddRecursive(item, 0);
		}

		public void Dispose()
		{
			GetCurrentAggregator().Dispose();
			_disposed = true;
		}

		/// <summary>
		/// The lock and the identity check let only one refusal replace a given aggregator; later
		/// refusals of the same aggregator just retry on its replacement. Attempts are counted from
		/// 0, and a refusal throws once the count exceeds 3, so an item gets five tries.
		/// </summary>
		void AddRecursive(T item, int attemptCount)
		{
			var aggregator = GetCurrentAggregator();
			aggregator.TryAdd(item, _ =>
			{
				if (attemptCount > AddAttemptCount)
				{
					throw new InvalidOperationException("failed to add item to the groups: too many adding attempt failed");
				}
				lock (_invalidateSync)
				{
					if (_currentAggregator == aggregator)
					{
						InvalidateCurrentAggregator();
					}
				}
				AddRecursive(item, attemptCount + 1);
			});
		}

		IAggregator<T> GetCurrentAggregator()
		{
			return _currentAggregator ?? (_currentAggregator = _aggregatorFactory());
		}

		void InvalidateCurrentAggregator()
		{
			GetCurrentAggregator().Dispose();
			_currentAggregator = _aggregatorFactory();
		}

		const int AddAttemptCount = 3;
		readonly Func<IAggregator<T>> _aggregatorFactory;
	}
}
