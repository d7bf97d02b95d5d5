/*
 * Wraps one logger, or several combined through AggregateLogger, so that exceptions raised by the
 * wrapped logger while writing can be swallowed instead of reaching the caller.
 */
using Enterprise.Common.Logging;
using Enterprise.Common;
using System;

namespace Common.Logging
{
    public static class ExceptionIgnoringAggregateLogger
    {
        public static ILogger CreateExceptionIgnoringLogger(params ILogger[] loggers)
        {
            return new ExceptionIgnoringLogger(new AggregateLogger(loggers));
        }
    }

	public sealed class ExceptionIgnoringLogger : ILogger
	{
		private readonly ILogger _logger;

		public ExceptionIgnoringLogger(ILogger logger)
		{
			_logger = logger;
		}

		public void Write(string message, EventSeverity eventType, string category, int eventId)
		{
			// The do-nothing handler discards any exception that CriticalExceptionSafeHandle
			// passes to it.
			ExceptionHandling.CriticalExceptionSafeHandle(() => _logger.Write(message, eventType, category, eventId), Actions.DoNothing<Exception>);
		}
	}
}
