/*
 * Records each change of the advanced logging setting as an audit-enabled or audit-disabled row.
 * The constructor subscribes to updates of that settings subset, and the subscription lasts until
 * Dispose releases it.
 */
using System;
using Enterprise.Common.Logging;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.AdvancedProtection;
using Enterprise.Configuration.UpdateNotifications;

namespace Enterprise.Logging.AdvancedProtection
{
    public class AuditStatusLogger : IDisposable
    {
        private readonly ICsvDataLogger<AdvancedProtectionCsvLogEntry> _csvDataLogger;
        private readonly AdvancedProtectionEventFactory _eventFactory;
        private readonly IConfigurationLoader _configurationLoader;
        private readonly ISubsetUpdatingSubscription _subsetUpdatingSubscription;

        public AuditStatusLogger(IAfterSubsetUpdatedEventSource subsetUpdatedEventSource, ICsvDataLogger<AdvancedProtectionCsvLogEntry> csvDataLogger, AdvancedProtectionEventFactory eventFactory, IConfigurationLoader configurationLoader)
        {
            _csvDataLogger = csvDataLogger;
            _eventFactory = eventFactory;
            _configurationLoader = configurationLoader;

            _subsetUpdatingSubscription = subsetUpdatedEventSource.SubscribeToSubsetUpdatedEvent<IAdvancedLoggingSettingsSubset>(SubsetUpdating);
        }

        public void Dispose()
        {
            // Disposes the subscription taken in the constructor, the only resource this class
            // holds.
            _subsetUpdatingSubscription.Dispose();
        }

        /// <summary>
        /// Reloads the whole subset on every notification and writes exactly one row with the
        /// flag's current state. It does this whether or not the flag is the part of the subset
        /// that changed.
        /// </summary>
        private void SubsetUpdating()
        {
            var advancedProtectionLoggingSettings = _configurationLoader.Load<IAdvancedLoggingSettingsSubset>();
            _csvDataLogger.Write(
                advancedProtectionLoggingSettings.IsAdvancedLoggingEnabled
                    ? _eventFactory.CreateLoggingEvent("Аудит включен")
                    : _eventFactory.CreateLoggingEvent("Аудит выключен"));
        }

    }
}
