namespace Enterprise.Logging
{
    using System.Diagnostics;

    using Enterprise.Common.Logging;

    /// <summary>
    /// Writes a component's messages straight to a Windows event log under a source, each preceded by the
    /// component's name: for the failures that happen while the product's own logging is being built. The source
    /// is registered in that log on the first write when missing.
    /// </summary>
    public sealed class StartupEmergencyLogger : IComponentLogger
    {
        private readonly object _sync = new object();
        private readonly string _componentName;
        private readonly EventLog _eventLog;

        public StartupEmergencyLogger(string componentName, string logName, string sourceName)
        {
            _componentName = componentName;
            _eventLog = new EventLog(logName) { Source = sourceName };
        }

        public void Write(EventSeverity severity, string eventMessage)
        {
            lock (_sync)
            {
                if (!EventLog.SourceExists(_eventLog.Source))
                {
                    EventLog.CreateEventSource(_eventLog.Source, _eventLog.Log);
                }

                _eventLog.WriteEntry(_componentName + ": " + eventMessage, severity >= EventSeverity.Warning ? (severity >= EventSeverity.Error ? EventLogEntryType.Error : EventLogEntryType.Warning) : EventLogEntryType.Information);
            }
        }
    }
}
