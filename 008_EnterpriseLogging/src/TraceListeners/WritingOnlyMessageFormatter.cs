/*
 * Formats a log message as its bare text and leaves out the timestamp, severity, category and
 * thread id.
 */
namespace Enterprise.Logging.TraceListeners
{
    public sealed class WritingOnlyMessageFormatter : ILogMessageFormatter
    {
        public string Format(LogMessage logMessage)
        {
            return logMessage.Message;
        }
    }
}
