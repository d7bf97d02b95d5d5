/*
 * Writes Verbose-severity entries only while the supplied predicate returns true, and evaluates
 * that predicate on every call. The message delegate runs only when an entry is actually written.
 */
using System;
using Enterprise.Common.Logging;

namespace Enterprise.Logging.Aop
{
	public sealed class VerboseLogger : IVerboseLogger
	{
		public VerboseLogger(Func<bool> isLoggingEnabled, IComponentLogger logger)
		{
			_isLoggingEnabled = isLoggingEnabled;
			_logger = logger;
		}

		public bool WouldWriteNow
		{
			get { return _isLoggingEnabled(); }
		}

		public void Write(Func<string> messageCreator)
		{
			if (_isLoggingEnabled())
			{
				_logger.Write(EventSeverity.Verbose, messageCreator());
			}
		}

		private readonly Func<bool> _isLoggingEnabled;
		private readonly IComponentLogger _logger;
	}
}
