/*
 * Builds event log trace listeners that map categories through the given code lookup and filter
 * entries by event id, with the severity fixed at Information; the shorter overload supplies an
 * allow-all id filter.
 */
using Enterprise.Common.Logging;
using Enterprise.Logging.TraceListeners;
using Enterprise.Logging.ComponentLogging;

namespace Common.Logging
{
	public static class EventLogWriter
	{
		public static ITraceListener CreateEventLogTraceListener(
			string sourceName,
			string logName,
			ICategoryCodeLookup categoryCodesLookuper)
		{
			return CreateEventLogTraceListener(
				sourceName,
				logName,
				categoryCodesLookuper,
				new AllowAllTraceByIdFilter());
		}

		public static ITraceListener CreateEventLogTraceListener(
			string sourceName,
			string logName,
			ICategoryCodeLookup categoryCodesLookuper,
			IEventByIdFilter eventByIdFilter)
		{
			return new CategoryEnabledEventLogTraceListener(
				sourceName,
				logName,
				categoryCodesLookuper,
				new TraceListenerFilter(eventByIdFilter, EventSeverity.Information));
		}
	}
}
