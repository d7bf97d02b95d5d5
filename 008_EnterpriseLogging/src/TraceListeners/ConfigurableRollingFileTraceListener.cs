/*
 * Writes log messages to rolling files in a configurable logs folder, and falls back to a fixed
 * path from the static configuration when the configured folder cannot be written. Two
 * RecoverableLazy slots hold the configured listener and the fallback listener. Both slots start
 * as NothingDoingTraceListener, so writes are dropped until LoggerFolderSettingsSubset is
 * assigned. Assigning folder settings, or changing the rotation handler guid in DebuggingSettings,
 * builds new slots, swaps them in under a lock and disposes the old ones. Each write runs under
 * _lock through the fallback manager, which tries the configured listener first and the fallback
 * one on file-system errors.
 */
namespace Enterprise.Logging.TraceListeners
{
    using System;
    using System.IO;
    using System.Text;
    using Enterprise.Common;
    using Enterprise.Common.IO;
    using Enterprise.Common.Localizing;
    using Enterprise.Common.Logging;
    using Enterprise.Common.Services;
    using Enterprise.Common.Threading;
    using Enterprise.Configuration.Subsets.Logging;
    using Enterprise.Configuration.Subsets.Miscellaneous;

    [Concurrent]
    public sealed class ConfigurableRollingFileTraceListener : ILogWriter, ITraceListener
    {
        /// <summary>
        /// Stores its dependencies only; no file listener is built until folder settings are
        /// assigned.
        /// </summary>
        public ConfigurableRollingFileTraceListener(LoggerConfiguration staticConfiguration,
            ILogMessageFormatter textLogFormatter,
            [CanBeNull] object logHeader,
            ICurrentTimeProvider currentTimeProvider,
            Encoding fileEncoding,
            IComponentLogger emergencyLogger,
            IFallbackManager fallbackManager,
            [NotNull] IResourceProvider resourceProvider,
            [NotNull] string installFolderPath)
        {
            _staticConfiguration = staticConfiguration;
            _textLogFormatter = textLogFormatter;
            _logHeader = logHeader;
            _currentTimeProvider = currentTimeProvider;
            _fileEncoding = fileEncoding;
            _emergencyLogger = emergencyLogger;
            _fallbackManager = fallbackManager;
            _installFolderPath = installFolderPath;
            _resourceProvider = resourceProvider;
        }

        /// <summary>
        /// Setting this rebuilds both file listeners for the new folder. Assigning null keeps the
        /// current listeners, because UpdateTraceListener returns early when there are no settings.
        /// </summary>
        [CanBeNull]
        public ILoggerFolderSettingsSubset LoggerFolderSettingsSubset
        {
            get { return _loggerFolderSettingsSubset; }
            set
            {
                _loggerFolderSettingsSubset = value;
                UpdateTraceListener();
            }
        }

        [CanBeNull]
        public IDebuggingSettings DebuggingSettings
        {
            get { return _debuggerSettings; }
            set
            {
                // The first assignment only stores the value. Listeners are rebuilt only when an
                // earlier value existed and the new rotation handler guid differs from it, and
                // that rebuild runs before the new value is stored.
                if (_debuggerSettings != null && value.LogFilesRotationHandlerGuid != _debuggerSettings.LogFilesRotationHandlerGuid)
                {
                    UpdateTraceListener();
                }
                _debuggerSettings = value;
            }
        }

        /// <summary>
        /// Disposes the two current listeners separately, so a failure in the first is reported to
        /// the emergency logger and does not stop the second.
        /// </summary>
        public void Dispose()
        {
            SafeDispose(_fallbackTextFileTraceListener.Value);
            SafeDispose(_configuredTextFileTraceListener.Value);
        }

        /// <summary>
        /// Writes go to the configured listener; SafelyWrite switches to the fallback listener if
        /// that write fails.
        /// </summary>
        public void Write(LogMessage message)
        {
            SafelyWrite(traceListener => traceListener.Write(message));
        }

        /// <summary>
        /// The configured folder combined with the inner folder name; reading this requires
        /// _loggerFolderSettingsSubset to be set.
        /// </summary>
        [NotNull]
        private string ConfiguredLogPath
        {
            get { return Path.Combine(_loggerFolderSettingsSubset.LogsFolderPath, _staticConfiguration.InnerLogFolderName); }
        }

        /// <summary>
        /// Plain strings are wrapped by LogMessage.FromPlainText as Information messages with an
        /// empty category.
        /// </summary>
        void ILogWriter.Write(string message)
        {
            Write(LogMessage.FromPlainText(message));
        }

        /// <summary>
        /// Replaces both listener slots and disposes the old ones. The new listeners are created
        /// only when a write first reads their Value, so no file is opened here.
        /// </summary>
        private void UpdateTraceListener()
        {
            if (_loggerFolderSettingsSubset == null)
            {
                return;
            }
            RecoverableLazy<ITraceListener> fallbackTextFileTraceListener = new RecoverableLazy<ITraceListener>(() => ConstructTraceListener(_staticConfiguration.RelativeLogPath));
            RecoverableLazy<ITraceListener> configuredTextFileTraceListener = new RecoverableLazy<ITraceListener>(() => ConstructTraceListener(ConfiguredLogPath));
            RecoverableLazy<ITraceListener> previousFallbackTraceListener;
            RecoverableLazy<ITraceListener> previousConfiguredTraceListener;
            // The two slots are swapped under their own lock so they are replaced together;
            // disposal of the old listeners happens outside the lock.
            lock (_traceListenerCreationLock)
            {
                previousFallbackTraceListener = _fallbackTextFileTraceListener;
                previousConfiguredTraceListener = _configuredTextFileTraceListener;
                _fallbackTextFileTraceListener = fallbackTextFileTraceListener;
                _configuredTextFileTraceListener = configuredTextFileTraceListener;
            }

            // Disposing the old listeners closes any files they hold, so the new slots start their
            // own files on their next write.
            previousFallbackTraceListener.Value.Dispose();

            // Wait for current log operations to finish and prevent new operations from being performed
            ExceptionHandling.CriticalExceptionSafeHandle(() => previousConfiguredTraceListener.Value.Dispose(),
                exception => _emergencyLogger.WriteError(exception));

            // Each rebuild ends by calling SwitchToRealMode on the fallback manager, after the old
            // listeners have been released.
            _fallbackManager.SwitchToRealMode();
        }

        /// <summary>
        /// Creates a rolling listener for the given folder. The path passes through
        /// LoggingUtils.InjectInstallationPathPlaceholder with the install folder, and the prefix,
        /// extension and time-roll settings are copied from the static configuration.
        /// </summary>
        [NotNull]
        private ITraceListener ConstructTraceListener([NotNull] string logsFolder)
        {
            string configuredRelativeLogPath = LoggingUtils.InjectInstallationPathPlaceholder(logsFolder, _installFolderPath);
            return new IntervalRollingFileTraceListener(
                new FileRollingLoggerConfiguration
                {
                    LogExtensionWithDot = _staticConfiguration.LogExtensionWithDot,
                    LogPath = configuredRelativeLogPath,
                    LogNamePrefix = _staticConfiguration.LogNamePrefix,
                    IsRollByTimeActivated = _staticConfiguration.IsRollByTimeActivated,
                    TimeRollIntervalInDays = _staticConfiguration.TimeRollIntervalInDays
                },
                _logHeader, _textLogFormatter,
                _currentTimeProvider, _fileEncoding, _emergencyLogger);
        }

        /// <summary>
        /// Serializes every write under _lock. The fallback manager receives four things: the
        /// configured write, the fallback write, a filter that accepts IOException,
        /// UnauthorizedAccessException, NotSupportedException, SecurityException and
        /// FileRollerException, and a handler that reports the error with both paths to the
        /// emergency logger. Other exception types are not matched by the filter.
        /// </summary>
        private void SafelyWrite(Action<ITraceListener> write)
        {
            lock (_lock)
            {
                _fallbackManager.InvokeSafely(() => write(_configuredTextFileTraceListener.Value),
                    () => write(_fallbackTextFileTraceListener.Value),
                    exception => exception is IOException || exception is UnauthorizedAccessException ||
                                 exception is NotSupportedException || exception is System.Security.SecurityException ||
                                 exception is FileRollerException, exception =>
                                 {
                                     _emergencyLogger.WriteError(_resourceProvider.GetString_Logging_Path_Unavailable_Old_Path_Used(exception.ToString(), _staticConfiguration.RelativeLogPath, LoggingUtils.InjectInstallationPathPlaceholder(ConfiguredLogPath, _installFolderPath)));
                                 });
            }
        }

        /// <summary>
        /// Runs Dispose through ExceptionHandling.CriticalExceptionSafeHandle, and any exception it
        /// hands on goes to the emergency logger.
        /// </summary>
        private void SafeDispose(IDisposable traceListener)
        {
            ExceptionHandling.CriticalExceptionSafeHandle(traceListener.Dispose, exception => _emergencyLogger.WriteError(exception));
        }

        [CanBeNull]
        private ILoggerFolderSettingsSubset _loggerFolderSettingsSubset;
        [CanBeNull]
        private IDebuggingSettings _debuggerSettings;
        private readonly LoggerConfiguration _staticConfiguration;
        private readonly ILogMessageFormatter _textLogFormatter;
        private readonly object _logHeader;
        private readonly ICurrentTimeProvider _currentTimeProvider;
        private readonly IComponentLogger _emergencyLogger;
        private readonly Encoding _fileEncoding;
        private readonly IFallbackManager _fallbackManager;
        private readonly string _installFolderPath;
        [NotNull]
        private readonly IResourceProvider _resourceProvider;
        /// <summary>
        /// Both slots start with no-op listeners, so Write and Dispose work before any folder
        /// settings are assigned.
        /// </summary>
        private RecoverableLazy<ITraceListener> _fallbackTextFileTraceListener = new RecoverableLazy<ITraceListener>(() => new NothingDoingTraceListener());
        private RecoverableLazy<ITraceListener> _configuredTextFileTraceListener = new RecoverableLazy<ITraceListener>(() => new NothingDoingTraceListener());
        private readonly object _lock = new object();
        private readonly object _traceListenerCreationLock = new object();
    }
}
