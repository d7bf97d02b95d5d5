/*
 * Writes log messages to a Windows event log. A message the filter rejects by severity and event
 * id is dropped. An allowed message is written under a lock, after registering the event source in
 * the log if it is missing, with an entry type taken from its severity and a category number
 * looked up from its category.
 */
namespace Enterprise.Logging.TraceListeners
{
    using System.Diagnostics;

    using Enterprise.Common.Logging;
    using Enterprise.Logging.ComponentLogging;

    /// <summary>
    /// Writes the messages that its filter allows to a Windows event log under a source, with the short code of
    /// their category; the source is registered in that log on the first write when missing.
    /// </summary>
    public sealed class CategoryEnabledEventLogTraceListener : ITraceListener
    {
        private readonly object _sync = new object();
        private readonly ICategoryCodeLookup _categoryCodeLookup;
        private readonly ITraceListenerFilter _filter;
        private readonly EventLog _eventLog;

        public CategoryEnabledEventLogTraceListener(string sourceName, string logName, ICategoryCodeLookup categoryCodeLookup, ITraceListenerFilter filter)
        {
            _categoryCodeLookup = categoryCodeLookup;
            _filter = filter;
            _eventLog = new EventLog(logName) { Source = sourceName };
        }

        public void Write(LogMessage message)
        {
            // The filter runs outside the lock, so rejected messages never wait for a write in
            // progress.
            if (!_filter.Allow(message.Severity, message.EventId))
            {
                return;
            }

            // The lock keeps one thread's source check, source creation and write from
            // interleaving with another's, and keeps Dispose from closing the log in the middle of
            // a write.
            lock (_sync)
            {
                if (!EventLog.SourceExists(_eventLog.Source))
                {
                    EventLog.CreateEventSource(_eventLog.Source, _eventLog.Log);
                }

                _eventLog.WriteEntry(message.Message, ToEntryType(message.Severity), message.EventId, _categoryCodeLookup.GetCategoryCode(message.Category));
            }
        }

        public void Dispose()
        {
            lock (_sync)
            {
                _eventLog.Dispose();
            }
        }

        private static EventLogEntryType ToEntryType(EventSeverity severity)
        {
            switch (severity)
            {
                // Critical and Error both become Error entries, and any severity other than these
                // and Warning is written as Information.
                case EventSeverity.Critical:
                case EventSeverity.Error:
                    return EventLogEntryType.Error;
                case EventSeverity.Warning:
                    return EventLogEntryType.Warning;
                default:
                    return EventLogEntryType.Information;
            }
        }
    }
}
