using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Scheduling;

namespace Common.Logging
{
    /// <summary>
    /// Logger to log antivirus scanning to event log.
    /// </summary>
    public sealed class AntivirusScanningTaskEventLogLogger
    {
        /// <summary>
        /// Event log logger.
        /// </summary>
        private readonly IEventLogLogger _eventLogLogger;

        /// <summary>
        /// Resource provider.
        /// </summary>
        private readonly IResourceProvider _resourceProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="AntivirusScanningTaskEventLogLogger"/> class.
        /// </summary>
        /// <param name="eventLogLogger">The event log logger.</param>
        /// <param name="resourceProvider">The resource provider.</param>
        public AntivirusScanningTaskEventLogLogger(IEventLogLogger eventLogLogger, IResourceProvider resourceProvider)
        {
            _eventLogLogger = eventLogLogger;
            _resourceProvider = resourceProvider;
        }

        /// <summary>
        /// Logs the specified user tried to run.
        /// </summary>
        /// <param name="requestedUserLogin">The requested user login.</param>
        public void LogUserTriedToRun(string requestedUserLogin)
        {
            // Each action has its own fixed event id, 1011 to 1014, so event log entries can be
            // filtered by action; changing an id changes what existing filters match.
            Log(_resourceProvider.GetString_Antivirus_ScanningTaskUserTriedToRun(requestedUserLogin), EventLogEventId.UserTriedToRunScanningTask);
        }

        /// <summary>
        /// Logs the specified user tried to abort.
        /// </summary>
        /// <param name="requestedUserLogin">The requested user login.</param>
        public void LogUserTriedToAbort(string requestedUserLogin)
        {
            Log(_resourceProvider.GetString_Antivirus_ScanningTaskUserTriedToAbort(requestedUserLogin), EventLogEventId.UserTriedToAbortScanningTask);
        }

        /// <summary>
        /// Logs the task started.
        /// </summary>
        /// <param name="taskStartReason">The start reason.</param>
        public void LogTaskStarted(TaskStartReason taskStartReason)
        {
            // The start reason is localized with the same resource provider before being inserted,
            // so the message and the reason share one language.
            Log(_resourceProvider.GetString_Antivirus_ScanningTaskStarted(taskStartReason.GetLocalizedValue(_resourceProvider)), EventLogEventId.ScanningTaskIsStarted);
        }

        /// <summary>
        /// Logs the task stopped.
        /// </summary>
        public void LogTaskStopped()
        {
            Log(_resourceProvider.GetString_Antivirus_ScanningTaskStopped(), EventLogEventId.ScanningTaskIsStopped);
        }

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="eventId">The event id.</param>
        private void Log(string message, int eventId)
        {
            // All entries are written as Information under the fixed source name
            // "AntivirusScanner"; only the message and event id vary between the four methods.
            _eventLogLogger.Write(message, EventSeverity.Information, "AntivirusScanner", eventId);
        }
    }
}
