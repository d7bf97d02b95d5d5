/*
 * Turns antivirus protection changes into CSV advanced-protection log entries. Each method builds
 * an entry through the event factory from a message text and writes it at once with the CSV
 * logger. The enabled and disabled messages are the role name followed by a fixed phrase. Setting
 * changes use one fixed message and carry the detail in a separate field.
 */
using System;
using Enterprise.Common.Logging;
using Enterprise.Logging.AdvancedProtection;

namespace Common.Configuration
{
	public sealed class AntivirusProtectionStateChangeLoggingFacility
		: IAntivirusProtectionStateChangeLoggingFacility
	{
		private readonly ICsvDataLogger<AdvancedProtectionCsvLogEntry> _logger;
		private readonly AdvancedProtectionEventFactory _eventFactory;

		public AntivirusProtectionStateChangeLoggingFacility(
			ICsvDataLogger<AdvancedProtectionCsvLogEntry> logger,
			AdvancedProtectionEventFactory eventFactory)
		{
			_logger = logger;
			_eventFactory = eventFactory;
		}

		public void LogAntivirusProtectionEnabled(string roleName)
		{
			_logger.Write(_eventFactory.CreateLoggingEvent(roleName + " AV защита включена"));
		}

		public void LogAntivirusProtectionDisabled(string roleName)
		{
			_logger.Write(_eventFactory.CreateLoggingEvent(roleName + " AV защита выключена"));
		}

		public void LogSettingChanged(SettingValue setting)
		{
			var logEntry = _eventFactory.CreateLoggingEvent("Изменена настройка AV защиты");
			// Example: a setting named A with value B gives "A: B" in SettingChanged.
			logEntry.SettingChanged = String.Format("{0}: {1}", setting.Name, setting.Value);
			_logger.Write(logEntry);
		}
	}
}
