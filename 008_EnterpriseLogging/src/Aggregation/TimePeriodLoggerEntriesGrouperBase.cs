/*
 * Base for factories that split log messages into groups by key and aggregate each group over a
 * configured time window. Subclasses decide how a key maps to an event ID, how several messages
 * merge into one, and how CreateEntriesGrouper uses the per-key function from GetGrouperFactory.
 * Grouping settings come from IGroupingInfoProvider by event ID, and the period is read in
 * minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Threading;
using Enterprise.Logging.ComponentLogging;
using Enterprise.Logging.TraceListeners;

namespace Enterprise.Logging.Aggregation
{
    public abstract class TimePeriodLoggerEntriesGrouperBase<TKey> : IEntriesGrouperFactory<LogMessage>
    {
        private readonly IDelayedJobExecuter _delayedJobExecuter;
        private readonly FirstElementAggregationHandling _firstElementHandling;
        private readonly IGroupingInfoProvider _groupingInfoProvider;
        private readonly ICurrentTimeProvider _currentTimeProvider;

        protected TimePeriodLoggerEntriesGrouperBase(IDelayedJobExecuter delayedJobExecuter, FirstElementAggregationHandling firstElementHandling, 
            IGroupingInfoProvider groupingInfoProvider, ICurrentTimeProvider currentTimeProvider)
        {
            _delayedJobExecuter = delayedJobExecuter;
            _firstElementHandling = firstElementHandling;
            _groupingInfoProvider = groupingInfoProvider;
            _currentTimeProvider = currentTimeProvider;
        }

        protected ICurrentTimeProvider CurrentTimeProvider => _currentTimeProvider;

        public abstract IEntriesGrouper<LogMessage> CreateEntriesGrouper(Action<LogMessage> entryProcessor);

        /// <summary>
        /// The returned function checks grouping for the key's event ID each time it is invoked. If
        /// grouping is disabled, it returns a NoEntriesGrouper built directly on entryProcessor. If
        /// it is enabled, it returns an EntriesGrouper over time-period aggregators.
        /// </summary>
        protected Func<TKey, IEntriesGrouper<LogMessage>> GetGrouperFactory(Action<LogMessage> entryProcessor)
        {
            return key =>
            {
                if (!_groupingInfoProvider.GetGroupingInfoForEventId(GetEventId(key)).IsGroupingEnabled)
                {
                    return new NoEntriesGrouper<LogMessage>(entryProcessor);
                }

                return CreatePrimitiveEntriesGrouper(key, entryProcessor);
            };
        }

        protected abstract int GetEventId(TKey key);

        /// <summary>
        /// Flush callback for one aggregator's collected messages. An empty set writes nothing, a
        /// single message passes through unchanged, and two or more go through AggregateEntries to
        /// become one message. For example, three messages in one period reach entryProcessor as a
        /// single aggregated message.
        /// </summary>
        private void ProcessEntriesSet(IEnumerable<LogMessage> entries, Action<LogMessage> entryProcessor)
        {
            // Materialized once, so the emptiness check, the count and the items all come from the
            // same snapshot.
            var logMessages = entries.ToArray();

            if (!logMessages.Any()) return;

            entryProcessor(logMessages.Count() == 1 ? logMessages.First() : AggregateEntries(logMessages));
        }

        private IEntriesGrouper<LogMessage> CreatePrimitiveEntriesGrouper(TKey key, Action<LogMessage> entryProcessor)
        {
            return new EntriesGrouper<LogMessage>(CreateAggregator(key, entryProcessor));
        }

        protected abstract LogMessage AggregateEntries(IEnumerable<LogMessage> entries);

        /// <summary>
        /// Returns a factory of aggregators rather than one aggregator. Each aggregator the inner
        /// lambda makes looks up GroupPeriodInMinutes again, so a changed period applies to
        /// aggregators created afterwards. In HandleSeparetely, the outer factory's own period is
        /// read only once, when this method runs.
        /// </summary>
        private Func<IAggregator<LogMessage>> CreateAggregator(TKey key, Action<LogMessage> entryProcessor)
        {
            switch (_firstElementHandling)
            {
                case FirstElementAggregationHandling.HandleSeparetely:
                    // The special first-entry factory gets entryProcessor and the time provider,
                    // plus the same plain aggregator factory that TreatAsOthers uses.
                    return new FirstEntrySpecialTimePeriodAggregatorFactory<LogMessage>(TimeSpan.FromMinutes(_groupingInfoProvider.GetGroupingInfoForEventId(GetEventId(key)).GroupPeriodInMinutes), entryProcessor, _currentTimeProvider, () => new TimePeriodAggregator<LogMessage>(_delayedJobExecuter, entries => ProcessEntriesSet(entries, entryProcessor), TimeSpan.FromMinutes(_groupingInfoProvider.GetGroupingInfoForEventId(GetEventId(key)).GroupPeriodInMinutes))).CreateAggregator;
                case FirstElementAggregationHandling.TreatAsOthers:
                    return () => new TimePeriodAggregator<LogMessage>(_delayedJobExecuter, entries => ProcessEntriesSet(entries, entryProcessor), TimeSpan.FromMinutes(_groupingInfoProvider.GetGroupingInfoForEventId(GetEventId(key)).GroupPeriodInMinutes));
                default:
                    throw new InvalidEnumValueException(_firstElementHandling);
            }
        }
    }
}
