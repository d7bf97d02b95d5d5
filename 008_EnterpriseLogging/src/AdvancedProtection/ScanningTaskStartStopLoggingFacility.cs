/*
 * Logs start and stop rows for the on-demand scan task and remembers who started the last one.
 * TaskLoggingUtilities holds the reason-to-user mapping, which the bases-update logging also uses.
 */
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.Scheduling;

namespace Enterprise.Logging.AdvancedProtection
{
    public class ScanningTaskStartStopLoggingFacility : IScanningTaskStartStopLoggingFacility
    {
        protected ICsvDataLogger<AdvancedProtectionCsvLogEntry> Logger { get; }
        protected AdvancedProtectionEventFactory EventFactory { get; }
        protected readonly string ServiceName;

        public ScanningTaskStartStopLoggingFacility(ICsvDataLogger<AdvancedProtectionCsvLogEntry> logger, AdvancedProtectionEventFactory eventFactory, string serviceName)
        {
            Logger = logger;
            EventFactory = eventFactory;
            ServiceName = serviceName;
            // Until the first start is logged, the last start user reads as the service name.
            LastOdsTaskStartUser = ServiceName;
        }

        /// <summary>
        /// Updated on every LogTaskStarted before the row is built; LogTaskStopped neither reads
        /// nor changes it.
        /// </summary>
        public string LastOdsTaskStartUser { get; private set; }

        public void LogTaskStarted(TaskStartReason reason)
        {
            Logger.Write(CreateLogEntryForTaskStart(reason));
        }

        public void LogTaskStopped()
        {
            Logger.Write(EventFactory.CreateLoggingEvent("Остановка задачи сканирования по требованию"));
        }

        private AdvancedProtectionCsvLogEntry CreateLogEntryForTaskStart(TaskStartReason reason)
        {
            // An unknown reason throws before this assignment runs. The previous value then stays
            // as it was, and nothing is written.
            LastOdsTaskStartUser = TaskLoggingUtilities.GetUserWhoStartsTask(reason, ServiceName);

            var entry = EventFactory.CreateLoggingEvent("Старт задачи сканирования по требованию");
            // Overrides the WCF-derived user that the factory set with the reason-based user.
            entry.User = LastOdsTaskStartUser;

            return entry;
        }
    }

    public static class TaskLoggingUtilities
    {
        /// <summary>
        /// Manual returns the fixed administrator text with no account name, unlike the factory's
        /// WCF user. Scheduled and Odn both return serviceName.
        /// </summary>
        public static string GetUserWhoStartsTask(TaskStartReason reason, string serviceName)
        {
            switch (reason)
            {
                case TaskStartReason.Manual: return "Администратор";
                case TaskStartReason.Scheduled:
                case TaskStartReason.Odn: return serviceName;
                default: throw new InvalidEnumValueException(reason);
            }
        }
    }
}
