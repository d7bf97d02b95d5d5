/*
 * Passes each log message, and the final Dispose, to every listener it was built with, in array
 * order.
 */
namespace Enterprise.Logging.TraceListeners
{
    /// <summary>
    /// Passes each message to every listener, in the order given.
    /// </summary>
    public sealed class AggregateTraceListener : ITraceListener
    {
        public AggregateTraceListener(params ITraceListener[] traceListeners)
        {
            _traceListeners = traceListeners;
        }

        public void Write(LogMessage message)
        {
            foreach (ITraceListener traceListener in _traceListeners)
            {
                // An exception from one listener ends the loop, so the later listeners miss that
                // message; with no listeners nothing happens.
                traceListener.Write(message);
            }
        }

        public void Dispose()
        {
            foreach (ITraceListener traceListener in _traceListeners)
            {
                traceListener.Dispose();
            }
        }

        private readonly ITraceListener[] _traceListeners;
    }
}
