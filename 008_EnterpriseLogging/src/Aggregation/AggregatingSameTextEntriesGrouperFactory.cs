/*
 * Groups log messages that share an event id and exact message text, then folds each group into
 * one summary message. CreateEntriesGrouper builds a dispatcher that derives a GroupingKey from
 * every entry and passes the entry to a per-key grouper made by the base class's
 * GetGrouperFactory. Per-key groupers left idle longer than the obsolescence period are dropped.
 * When a group is closed, AggregateEntries turns its entries into a single message that starts
 * with the count and the time span.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Common.Threading;
using Enterprise.Logging.ComponentLogging;
using Enterprise.Logging.TraceListeners;

namespace Enterprise.Logging.Aggregation
{
	public class AggregatingSameTextEntriesGrouperFactory : TimePeriodLoggerEntriesGrouperBase<AggregatingSameTextEntriesGrouperFactory.GroupingKey>
	{
		public AggregatingSameTextEntriesGrouperFactory(
			IDelayedJobExecuter jobExecuter,
			IGroupingInfoProvider groupingInfoProvider,
			ICurrentTimeProvider currentTimeProvider,
			TimeSpan grouperObsolencePeriod,
			FirstElementAggregationHandling firstElementAggregationHandling,
			IResourceProvider resourceProvider,
			CultureInfo regionalSettings)
			: base(jobExecuter, firstElementAggregationHandling, groupingInfoProvider, currentTimeProvider)
		{
			_grouperObsolencePeriod = grouperObsolencePeriod;
			_resourceProvider = resourceProvider;
			_regionalSettings = regionalSettings;
		}

		public override IEntriesGrouper<LogMessage> CreateEntriesGrouper(Action<LogMessage> entryProcessor)
		{
			return new DispatchingOverInfiniteKeysetEntriesGrouper<GroupingKey, LogMessage>(
				GetGrouperFactory(entryProcessor),
				entry => new GroupingKey(Guard.GetNotNull(entry, "entry")),
				CurrentTimeProvider,
				_grouperObsolencePeriod);
		}

		protected override int GetEventId(GroupingKey key)
		{
			return key.EventId;
		}

		/// <summary>
		/// Needs at least one entry, because Min, Max and First throw on an empty array. Category,
		/// event id and severity come from the first entry. For three entries the text is the
		/// localized count line built from "3" and the two times, then a newline, then the first
		/// entry's message.
		/// </summary>
		protected override LogMessage AggregateEntries(IEnumerable<LogMessage> entries)
		{
			var entriesCollection = entries.ToArray();
			var numberOfEventsOccured = _resourceProvider.GetString_Logging_NumberOfEventsOccured(
				entriesCollection.Length.ToString(CultureInfo.InvariantCulture),
				GetDateTimeStringForInterval(entriesCollection.Min(entry => entry.TimeStamp)),
				GetDateTimeStringForInterval(entriesCollection.Max(entry => entry.TimeStamp.ToLocalTime()))) + Environment.NewLine;
			var firstEntry = entriesCollection.First();
			return new LogMessage
			{
				Message = numberOfEventsOccured + firstEntry.Message,
				Category = firstEntry.Category,
				EventId = firstEntry.EventId,
				Severity = firstEntry.Severity
			};
		}

		/// <summary>
		/// Converts the value to local time and formats it with the culture's general date and time
		/// pattern.
		/// </summary>
		private string GetDateTimeStringForInterval(DateTime dateTime)
		{
			return dateTime.ToLocalTime().ToString(_regionalSettings);
		}

		private readonly TimeSpan _grouperObsolencePeriod;
		private readonly IResourceProvider _resourceProvider;
		private readonly CultureInfo _regionalSettings;

		/// <summary>
		/// Two keys are equal only when both the event id and the message match, using
		/// case-sensitive ordinal string comparison. The hash XORs the event id with the message
		/// hash, so it stays consistent with Equals.
		/// </summary>
		public sealed class GroupingKey
		{
			readonly string _message;

			public GroupingKey(LogMessage logMessage)
			{
				Guard.CheckNotNull(logMessage.Message, () => new ArgumentException("logMessage.Message must be set"));
				EventId = logMessage.EventId;
				_message = logMessage.Message;
			}

			public int EventId { get; private set; }

			public override bool Equals(object obj)
			{
				var other = obj as GroupingKey;
				if (other == null)
				{
					return false;
				}
				return other.EventId == EventId && other._message == _message;
			}

			public override int GetHashCode()
			{
				return EventId ^ _message.GetHashCode();
			}
		}
	}
}
