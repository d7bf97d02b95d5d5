/*
 * Creates aggregators so that the first entry of a burst is processed at once and later entries
 * are aggregated over time. The shared state decides what the next aggregator wraps: a
 * TrivialAggregator while in FirstEntry, or the supplied time-period aggregator while in
 * AggregationOverTime. Each wrapper updates that state when its inner aggregator refuses an item.
 * The update happens before the item is handed to the caller's failure action, so anything that
 * action creates through CreateAggregator already sees the new state.
 */
using System;
using Enterprise.Common;
using Enterprise.Common.Threading;

namespace Enterprise.Logging.Aggregation
{
	public sealed class FirstEntrySpecialTimePeriodAggregatorFactory<T>
	{
		enum AggregationState
		{
			FirstEntry,
			AggregationOverTime
		}

		AggregationState _aggregationState;
		readonly TimeSpan _timePeriod;
		readonly Action<T> _processEntry;
		readonly ICurrentTimeProvider _currentTimeProvider;
		readonly Func<IAggregator<T>> _createTimePeriodBasedAggregator;

		public FirstEntrySpecialTimePeriodAggregatorFactory(TimeSpan timePeriod, Action<T> processEntry, ICurrentTimeProvider timeProvider, Func<IAggregator<T>> createTimePeriodBasedAggregator)
		{
			_timePeriod = timePeriod;
			_currentTimeProvider = timeProvider;
			_createTimePeriodBasedAggregator = createTimePeriodBasedAggregator;
			_processEntry = processEntry;
		}

		public IAggregator<T> CreateAggregator()
		{
			switch (_aggregationState)
			{
				case AggregationState.FirstEntry:
					return new AggregatingOverTimeIfNeeded(
						new TrivialAggregator<T>(_processEntry),
						state => _aggregationState = state,
						_timePeriod,
						_currentTimeProvider);
				case AggregationState.AggregationOverTime:
					return new AggregatingOverTimeIfNeeded(
						_createTimePeriodBasedAggregator(),
						state => _aggregationState = state,
						_timePeriod,
						_currentTimeProvider);
				default:
					throw new InvalidEnumValueException(_aggregationState);
			}
		}

		sealed class AggregatingOverTimeIfNeeded : IAggregator<T>
		{
			DateTime _firstEntryAddedTime;
			readonly TimeSpan _aggregationPeriod;
			readonly Action<AggregationState> _setAggregationState;
			readonly IAggregator<T> _wrappedAggregator;
			readonly ICurrentTimeProvider _currentTimeProvider;
			int _itemsAdded;
			readonly OnceDoer _recordFirstTimeOnceDoer = new OnceDoer();

			public AggregatingOverTimeIfNeeded(IAggregator<T> wrappedAggregator, Action<AggregationState> setAggregationState, TimeSpan aggregationPeriod, ICurrentTimeProvider currentTimeProvider)
			{
				_wrappedAggregator = wrappedAggregator;
				_currentTimeProvider = currentTimeProvider;
				_aggregationPeriod = aggregationPeriod;
				_setAggregationState = setAggregationState;
			}

			public void TryAdd(T item, Action<T> addAttemptFailedAction)
			{
				AdvancedGuard.CheckValuesNotNull(new { addAttemptFailedAction });

				System.Threading.Interlocked.Increment(ref _itemsAdded);
				_recordFirstTimeOnceDoer.DoOnce(() => _firstEntryAddedTime = _currentTimeProvider.GetCurrentUtcTime());

				// On refusal, two things decide the next state: the count without this item and
				// the time since the first add. With a one-minute period, a second item refused 20
				// seconds after the first processed one gives a count of 1, but it is within the
				// period, so aggregation over time starts. If the same item arrives after five
				// minutes instead, the state goes back to FirstEntry, and the next aggregator
				// created is trivial again.
				_wrappedAggregator.TryAdd(item, entry =>
				{
					int itemsAddedLocal = System.Threading.Interlocked.Decrement(ref _itemsAdded);
					var aggregatingForMoreThanOneItem = itemsAddedLocal > 1;
					var aggregatingWithinTimePeriod = _currentTimeProvider.GetCurrentUtcTime() - _firstEntryAddedTime < _aggregationPeriod;
					var needToAggregateOverTime = aggregatingForMoreThanOneItem || aggregatingWithinTimePeriod;
					_setAggregationState(needToAggregateOverTime ? AggregationState.AggregationOverTime : AggregationState.FirstEntry);

					addAttemptFailedAction(entry); // may be recursive
				});
			}

			public void Dispose()
			{
				_wrappedAggregator.Dispose();
			}
		}
	}
}
