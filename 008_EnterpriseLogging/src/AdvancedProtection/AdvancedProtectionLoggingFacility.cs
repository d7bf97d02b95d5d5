/*
 * Writes product start, product stop and bases-update rows to the CSV logger, building each one
 * with the shared event factory. Start and stop rows keep the factory defaults. The update row
 * overrides the result, the issue date and the user.
 */
using System;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.Scheduling;
using Enterprise.Common.Utilities;
using Enterprise.Configuration.Subsets.Updates;

namespace Enterprise.Logging.AdvancedProtection
{
    public sealed class AdvancedProtectionLoggingFacility : IProductStartStopAdvancedProtectionLoggingFacility, IUpdateLoggingFacility
    {
        private readonly ICsvDataLogger<AdvancedProtectionCsvLogEntry> _logger;
        private readonly AdvancedProtectionEventFactory _eventFactory;
        private readonly string _serviceName;

        public AdvancedProtectionLoggingFacility(ICsvDataLogger<AdvancedProtectionCsvLogEntry> logger, AdvancedProtectionEventFactory eventFactory, string serviceName)
        {
            _logger = logger;
            _eventFactory = eventFactory;
            _serviceName = serviceName;
        }

        public void LogProductStart()
        {
            _logger.Write(_eventFactory.CreateLoggingEvent("Старт продукта"));
        }

        public void LogProductStop()
        {
            _logger.Write(_eventFactory.CreateLoggingEvent("Остановка продукта"));
        }

        public void LogBasesUpdated(DateTime issueDate, LastUpdateState updateState, TaskStartReason taskStartReason)
        {
            var entry = _eventFactory.CreateLoggingEvent("AV базы обновлены");
            // Replaces the factory's default success text with the text mapped from the update
            // state.
            entry.EventResult = GetUpdateResult(updateState);
            entry.BasesIssueDate = TimeFormattingUtils.FormatUtcTime(issueDate);
            // Here the task start reason decides the user instead of the WCF caller. Manual gives
            // the fixed administrator text, Scheduled or Odn give _serviceName, and any other
            // value throws before Write runs.
            entry.User = TaskLoggingUtilities.GetUserWhoStartsTask(taskStartReason, _serviceName);
            _logger.Write(entry);
        }

        /// <summary>
        /// Maps the three known states to the same texts as AdvancedProtectionConstants. An
        /// unlisted value throws InvalidEnumValueException, so no row is written for it.
        /// </summary>
        private static string GetUpdateResult(LastUpdateState updateState)
        {
            switch (updateState)
            {
                case LastUpdateState.Success: return "Успешно";
                case LastUpdateState.Failed: return "Неуспешно";
                case LastUpdateState.CanceledByUser: return "Отменено пользователем";
                default: throw new InvalidEnumValueException(updateState);
            }
        }
    }
}
