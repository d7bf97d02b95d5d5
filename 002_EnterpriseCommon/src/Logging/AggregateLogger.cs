using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Writes each message to every one of its loggers, in their order.
    /// </summary>
    public sealed class AggregateLogger : ILogger
    {
        private readonly ILogger[] _loggers;

        public AggregateLogger(IEnumerable<ILogger> loggers)
        {
            _loggers = loggers.ToArray();
        }

        public void Write(string message, EventSeverity eventType, string category, int eventId)
        {
            foreach (ILogger logger in _loggers)
            {
                logger.Write(message, eventType, category, eventId);
            }
        }
    }
}
