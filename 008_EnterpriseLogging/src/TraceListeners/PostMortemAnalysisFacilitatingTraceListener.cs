/*
 * Keeps formatted messages in the shared RollingStringBuffer instead of a file. Verbose messages
 * are dropped, and Dispose has nothing to release.
 */
namespace Enterprise.Logging.TraceListeners
{
    using Enterprise.Common.Logging;

    public sealed class PostMortemAnalysisFacilitatingTraceListener : ITraceListener
    {
        public PostMortemAnalysisFacilitatingTraceListener(ILogMessageFormatter formatter)
        {
            _formatter = formatter;
        }

        public void Dispose()
        {
        }

        public void Write(LogMessage message)
        {
            if (message.Severity == EventSeverity.Verbose)
            {
                return;
            }

            RollingStringBuffer.AddMessage(_formatter.Format(message));
        }

        private readonly ILogMessageFormatter _formatter;
    }
}
