/*
 * Records scanning-task lifecycle events in two places at once. Each public method builds a
 * localized message naming the scanning task type. The private Log then writes that message to the
 * event log as information under a fixed event id. It also forwards the same text as a KSC event
 * built by the matching factory method. The task type label is localized once at construction and
 * reused in every message.
 */
using System;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Ksc.Integration.Interfaces;
using Enterprise.Common.Scheduling;
using Renvilia.Ksc.Integration.Interfaces;

namespace Common.Logging
{
    public sealed class AntivirusScanningTaskEventsLogger : IAntivirusScanningTaskEventsLogger
    {
        private readonly IEventLogLogger _eventLogLogger;
        
        private readonly IRenviliaProductSpecificKscEventsNotifier _kscEventsNotifier;
        
        private readonly string _localizedAntivirusScanningTaskTypeValue;

        private readonly IResourceProvider _resourceProvider;

        public AntivirusScanningTaskEventsLogger(
            IEventLogLogger eventLogLogger,
            IRenviliaProductSpecificKscEventsNotifier kscEventsNotifier,
            IResourceProvider resourceProvider,
            AntivirusScanningTaskType antivirusScanningTaskType)
        {
            _eventLogLogger = eventLogLogger;
            _kscEventsNotifier = kscEventsNotifier;
            _resourceProvider = resourceProvider;
            // Because the label is localized once here, a resource change after construction does
            // not show up in later messages.
            _localizedAntivirusScanningTaskTypeValue = AttributeBasedEnumValueLocalizer<AntivirusScanningTaskType>.GetLocalizedValue(antivirusScanningTaskType, _resourceProvider);
        }

        public void LogUserTriedToRun(string requestedUserLogin)
        {
            // The user login is inserted into the message as given. The public methods differ only
            // in message resource, event id and KSC factory method.
            Log(ResourcesStringsResourceProviderHelper.GetString_Antivirus_ScanningTaskUserTriedToRun(_resourceProvider, _localizedAntivirusScanningTaskTypeValue, requestedUserLogin), EventLogEventId.UserTriedToRunScanningTask, description => _kscEventsNotifier.KscEventSettingsFactory.CreateUserTriedToRunScanningTaskEventSettings().ToKscEventWithDescription(description));
        }

        public void LogUserTriedToAbort(string requestedUserLogin)
        {
            Log(ResourcesStringsResourceProviderHelper.GetString_Antivirus_ScanningTaskUserTriedToAbort(_resourceProvider, _localizedAntivirusScanningTaskTypeValue, requestedUserLogin), EventLogEventId.UserTriedToAbortScanningTask, description => _kscEventsNotifier.KscEventSettingsFactory.CreateUserTriedToAbortScanningTaskEventSettings().ToKscEventWithDescription(description));
        }

        public void LogTaskStarted(TaskStartReason taskStartReason)
        {
            // The start reason is localized on each call, unlike the task type.
            Log(
                ResourcesStringsResourceProviderHelper.GetString_Antivirus_ScanningTaskStarted(_resourceProvider, _localizedAntivirusScanningTaskTypeValue, AttributeBasedEnumValueLocalizer<TaskStartReason>.GetLocalizedValue(taskStartReason, _resourceProvider)),
                EventLogEventId.ScanningTaskIsStarted,
                description => _kscEventsNotifier.KscEventSettingsFactory.CreateScanningTaskIsStartedEventSettings().ToKscEventWithDescription(description));
        }

        public void LogTaskStopped()
        {
            Log(ResourcesStringsResourceProviderHelper.GetString_Antivirus_ScanningTaskStopped(_resourceProvider, _localizedAntivirusScanningTaskTypeValue), EventLogEventId.ScanningTaskIsStopped, description => _kscEventsNotifier.KscEventSettingsFactory.CreateScanningTaskIsStoppedEventSettings().ToKscEventWithDescription(description));
        }

        /// <summary>
        /// The createKscEvent delegate receives the already localized message, so the event-log
        /// entry and the KSC event carry identical descriptions.
        /// </summary>
        private void Log(string message, int eventId, Func<string, KscEvent> createKscEvent)
        {
            _eventLogLogger.Write(message, EventSeverity.Information, "AntivirusScanner", eventId);
            // The KSC event is sent after the event-log write; if the write throws, no KSC event
            // is raised.
            _kscEventsNotifier.NotifyEvent(createKscEvent(message));
        }
    }
}
