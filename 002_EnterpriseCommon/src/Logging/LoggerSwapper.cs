using Enterprise.Common.Threading;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Writes to a startup logger until the full-blown logger is set, and to that logger after; it owns both, so
    /// the replaced logger is disposed on the swap and the current one with the swapper.
    /// </summary>
    [Concurrent]
    public class LoggerSwapper : IDisposableLogger
    {
        private readonly object _sync = new object();
        private IDisposableLogger _logger;

        public LoggerSwapper(IDisposableLogger logger)
        {
            Guard.CheckNotNull(logger, "logger");
            _logger = logger;
        }

        public virtual void Write(string message, EventSeverity eventType, string category, int eventId)
        {
            lock (_sync)
            {
                _logger.Write(message, eventType, category, eventId);
            }
        }

        public virtual void SetFullblownImplementation(IDisposableLogger logger)
        {
            Guard.CheckNotNull(logger, "logger");
            IDisposableLogger replacedLogger;
            lock (_sync)
            {
                replacedLogger = _logger;
                _logger = logger;
            }

            replacedLogger.Dispose();
        }

        public virtual void Dispose()
        {
            lock (_sync)
            {
                _logger.Dispose();
            }
        }
    }
}
