/*
 * Switches verbose logging for one category whenever new logger settings are assigned. The
 * category counts as verbose-enabled if its id appears among the settings' maximum-logging
 * components. That flag is pushed to the verbose switcher together with the provider's current
 * maximum trace level.
 */
namespace Enterprise.Logging.ComponentLogging
{
    using System;

    using Enterprise.Configuration.Subsets.Logging;
    using Enterprise.Pelnelix.Interfaces;

    public class EkaLoggingSwitcher
    {
        private ILoggerSettingsSubset2 _loggerSettings;
        private readonly string _loggingCategoryId;
        private readonly IComponentMaximumTraceLevelProvider _componentMaximumTraceLevelProvider;
        private readonly IVerboseLoggingSwitcher _verboseLoggingSwitcher;

        public EkaLoggingSwitcher(IVerboseLoggingSwitcher verboseLoggingSwitcher, string loggingCategoryId, IComponentMaximumTraceLevelProvider componentMaximumTraceLevelProvider)
        {
            this._loggingCategoryId = loggingCategoryId;
            this._componentMaximumTraceLevelProvider = componentMaximumTraceLevelProvider;
            this._verboseLoggingSwitcher = verboseLoggingSwitcher;
        }

        public ILoggerSettingsSubset2 LoggerSettings
        {
            get
            {
                return _loggerSettings;
            }
            set
            {
                // Assigning null throws when MaximumLoggingEnabledComponents is read, after the
                // field has already been replaced.
                _loggerSettings = value;
                var canLogVerbose = _loggerSettings.MaximumLoggingEnabledComponents.Contains(this._loggingCategoryId);

                // The maximum trace level is queried anew on each assignment rather than once in
                // the constructor.
                this._verboseLoggingSwitcher.SetVerbosityLevel(this._componentMaximumTraceLevelProvider.GetMaximumTraceLevel(), canLogVerbose);
            }
        }
    }
}
