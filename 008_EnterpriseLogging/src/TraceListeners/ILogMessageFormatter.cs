/*
 * Turns a LogMessage into the text that gets written.
 */
namespace Enterprise.Logging.TraceListeners
{
    public interface ILogMessageFormatter
    {
        string Format(LogMessage logMessage);
    }
}
