/*
 * An ITraceListener whose Write and Dispose do nothing, so every message it gets is discarded.
 */
namespace Enterprise.Logging.TraceListeners
{
    public sealed class NothingDoingTraceListener : ITraceListener
    {
        public void Write(LogMessage message)
        {
        }

        public void Dispose()
        {
        }
    }
}
