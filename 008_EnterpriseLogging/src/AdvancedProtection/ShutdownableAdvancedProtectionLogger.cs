/*
 * A decorator over another CSV logger that passes an entry on only while advanced logging is
 * enabled in configuration.
 */
using Enterprise.Common.Logging;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.AdvancedProtection;

namespace Enterprise.Logging.AdvancedProtection
{
    public sealed class ShutdownableAdvancedProtectionLogger : ICsvDataLogger<AdvancedProtectionCsvLogEntry>
    {
        private readonly ICsvDataLogger<AdvancedProtectionCsvLogEntry> _wrappedLogger;
        private readonly IConfigurationLoader _configurationLoader;

        public ShutdownableAdvancedProtectionLogger(ICsvDataLogger<AdvancedProtectionCsvLogEntry> wrappedLogger, IConfigurationLoader configurationLoader)
        {
            _wrappedLogger = wrappedLogger;
            _configurationLoader = configurationLoader;
        }

        public object Header
        {
            // Header passes through from the wrapped logger whatever the setting is.
            get { return _wrappedLogger.Header; }
        }

        /// <summary>
        /// Reloads the settings subset on each call, so toggling the flag affects the very next
        /// write without recreating the logger. Entries written while the flag is off are dropped,
        /// not queued.
        /// </summary>
        public void Write(AdvancedProtectionCsvLogEntry entry)
        {
            var advancedProtectionLoggingSettings = _configurationLoader.Load<IAdvancedLoggingSettingsSubset>();
            if (advancedProtectionLoggingSettings.IsAdvancedLoggingEnabled)
            {
                _wrappedLogger.Write(entry);
            }
        }
    }
}
