/*
 * Wraps another component logger and can change a message's severity before forwarding it. Each
 * message is tested against the filter records in array order. Every message is passed on, and its
 * severity is replaced only when some record matches.
 */
using System.Linq;
using Enterprise.Common;
using System.Collections.Generic;
using Enterprise.Common.Logging;


namespace Common.Logging
{
	public class ComponentLoggerFilter : IComponentLogger
	{
		private readonly ComponentLoggerFilterRecord[] _componentLoggerFilterRecords;
		private readonly IComponentLogger _wrappedLogger;

		public ComponentLoggerFilter(IComponentLogger wrappedLogger, ComponentLoggerFilterRecord[] componentLoggerFilterRecords)
		{
		    AdvancedGuard.CheckValuesNotNull(wrappedLogger, componentLoggerFilterRecords);
			_componentLoggerFilterRecords = componentLoggerFilterRecords;
			_wrappedLogger = wrappedLogger;
		}
		public void Write(EventSeverity severity, string eventMessage)
		{
			var matchedFilter = GetMatchedFilter(severity, eventMessage).ToArray();
			
			EventSeverity newSeverity = severity;
			if (matchedFilter.Any())
			{
				// When several records match, the earliest one in the array decides the new
				// severity.
				newSeverity = matchedFilter.First().NewMessageSeverity;
			}
			
            _wrappedLogger.Write(newSeverity, eventMessage);
		}

		private IEnumerable<ComponentLoggerFilterRecord> GetMatchedFilter(EventSeverity severity, string eventMessage)
		{
			return _componentLoggerFilterRecords.Where(filter => filter.IsMatch(severity, eventMessage));
		}
	}
}
