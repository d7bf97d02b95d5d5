namespace Enterprise.Logging
{
    using System;
    using Enterprise.Common.Logging;
    using Enterprise.Logging.TraceListeners;

    /// <summary>
    /// Turns each write into a LogMessage for the trace listener. A logger that owns its listener
    /// disposes it when it is disposed itself.
    /// </summary>
    public sealed class Logger : ILogger, IDisposable
    {
        public Logger(ITraceListener traceListener, bool ownsTraceListener)
        {
            _traceListener = traceListener;
            _ownsTraceListener = ownsTraceListener;
        }

        public void Write(string message, EventSeverity eventType, string category, int eventId)
        {
            _traceListener.Write(new LogMessage
            {
                Message = message,
                Severity = eventType,
                Category = category,
                EventId = eventId
            });
        }

        public void Dispose()
        {
            if (_ownsTraceListener)
            {
                _traceListener.Dispose();
            }
        }

        private readonly ITraceListener _traceListener;
        private readonly bool _ownsTraceListener;
    }
}
