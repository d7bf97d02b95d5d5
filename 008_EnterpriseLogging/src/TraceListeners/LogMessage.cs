/*
 * Carries one log entry (text, category, event id and severity) and stamps it with the UTC time at
 * construction.
 */
namespace Enterprise.Logging.TraceListeners
{
    using System;
    using Enterprise.Common.Logging;

    public sealed class LogMessage
    {
        public LogMessage()
        {
            TimeStamp = DateTime.UtcNow;
        }

        public DateTime TimeStamp { get; private set; }
        public string Message { get; set; }
        public string Category { get; set; }
        public int EventId { get; set; }
        public EventSeverity Severity { get; set; }

        /// <summary>
        /// Wraps plain text as an Information entry with an empty category and event id 0.
        /// </summary>
        public static LogMessage FromPlainText(string message)
        {
            return new LogMessage
            {
                Category = string.Empty,
                EventId = 0,
                Message = message,
                Severity = EventSeverity.Information,
            };
        }
    }
}
