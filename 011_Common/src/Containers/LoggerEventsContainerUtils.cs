/*
 * Builds log event settings and subsystem registries. Every setting gets grouping turned on with a
 * five-minute period. Settings made through CreateLogEventSettings also get extra listeners when
 * their severity is Error or Critical, while the pure variant keeps the listeners it is given.
 * Each registry also gets a support-information event, whose id comes right after the highest id
 * supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Common.Logging;

using Enterprise.Common.Collections;
using Enterprise.Common.Helpers.FlaggedEnum;
using Enterprise.Common.Logging;
using Enterprise.Logging.ComponentLogging;

namespace Common.Containers
{
	public static class LoggerEventsContainerUtils
	{
		public static SubsystemEventRegistry CreateSubsystemEventRegistry(params LogEventSettings[] settings)
		{
			// The support event takes the next id after the largest supplied one, so ids 1 to 7
			// give 8. Max throws on an empty array, so at least one setting is required.
			return new SubsystemEventRegistry(
				new[]
				{
					CreateLogEventSettings(SupportInformationEvent.SupportInformation, Enumerable.Max(settings, it => it.EventId) + 1, EventSeverity.Information)
				}.Concat(settings));
		}

		public static SubsystemEventRegistry CreateSubsystemEventRegistry(IEnumerable<LogEventSettings> settings, params LogEventSettings[] additionalSettings)
		{
			// Both sequences are merged and passed to the array overload, so the support event is
			// added here too.
			return CreateSubsystemEventRegistry(settings.Concat(additionalSettings).ToArray());
		}

		public static LogEventSettings CreateLogEventSettings<TEventCode>(TEventCode eventCode, int eventId, Enterprise.Common.Logging.EventSeverity eventSeverity, params string[] enabledListeners)
			where TEventCode : struct
		{
			// The assembly-qualified type name is stored next to the code's text to tell apart
			// codes from different enum types.
			return CreateLogEventSettingsCore(typeof(TEventCode).AssemblyQualifiedName, eventCode, eventId, eventSeverity, enabledListeners);
		}

		public static LogEventSettings CreatePureLogEventSettings<TEventCode>(TEventCode eventCode, int eventId, Enterprise.Common.Logging.EventSeverity eventSeverity, params string[] enabledListeners)
				where TEventCode : struct
		{
			return CreatePureLogEventSettings(typeof(TEventCode).AssemblyQualifiedName, eventCode, eventId, eventSeverity, enabledListeners);
		}

		private static LogEventSettings CreateLogEventSettingsCore<TEventCode>(string sourceEventCodeType, TEventCode sourceEventCode, int eventId, Enterprise.Common.Logging.EventSeverity eventSeverity, params string[] enabledListeners)
				where TEventCode : struct
		{
		    // For Error or Critical, "emailLog" is added unless it is already present or the code
		    // is a generic severity value, and "eventLog" is added unless it is already present.
		    // Other severities keep their listeners as given.
		    IEnumerable<string> listeners =
		        eventSeverity != EventSeverity.Critical && eventSeverity != EventSeverity.Error
		            ? enabledListeners
		            : enabledListeners
		                .ConcatIf(!enabledListeners.Contains("emailLog") && !IsGenericEventCode(sourceEventCode),
		                    "emailLog".Yield())
		                .ConcatIf(!enabledListeners.Contains("eventLog"), "eventLog".Yield());

		    return CreatePureLogEventSettings(sourceEventCodeType, sourceEventCode, eventId, eventSeverity, listeners.ToArray());
		}

		/// <summary>
		/// Treats a Critical or Error severity value used as an event code as generic, so it
		/// gets no e-mail listener.
		/// </summary>
		private static bool IsGenericEventCode<TEventCode>(TEventCode eventCode)
		{
			// Only a code whose type is EventSeverity can be generic; a code of any other type
			// gives false.
			if (eventCode is EventSeverity)
			{
				var severity = EnumExtensions.GetValue<EventSeverity>(eventCode);
				return severity == EventSeverity.Critical || severity == EventSeverity.Error;
			}

			return false;
		}

		private static LogEventSettings CreatePureLogEventSettings<TEventCode>(string sourceEventCodeType, TEventCode sourceEventCode, int eventId, Enterprise.Common.Logging.EventSeverity eventSeverity, params string[] enabledListeners)
			where TEventCode : struct
		{
			// The event code is stored as its ToString text.
			return new LogEventSettings(enabledListeners)
			{
				SourceEventCodeType = sourceEventCodeType,
				SourceEventCode = sourceEventCode.ToString(),
				EventId = eventId,
				GroupingInfo = new GroupingInfo()
				{
					IsGroupingEnabled = true,
					GroupPeriodInMinutes = 5
				},
				EventSeverity = eventSeverity
			};
		}
	}
}
