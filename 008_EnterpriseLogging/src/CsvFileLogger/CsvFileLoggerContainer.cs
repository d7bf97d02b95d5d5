/*
 * Registers in a lite container the chain that writes typed items to rolling CSV files. A
 * CsvDataLogger formats each item as a line and writes it through a Logger at Information severity
 * under the Kernel category. The Logger writes to a ConfigurableRollingFileTraceListener whose
 * folder and debugging settings are registered as persisted properties. Each registration returns
 * a factory delegate, and the factories call each other through those delegates.
 */
namespace Enterprise.Logging.CsvFileLogger
{
    using System;
    using System.Collections;
    using System.Linq;
    using System.Linq.Expressions;

    using Enterprise.Common;
    using Enterprise.Common.LiteContainer;
    using Enterprise.Common.Logging;
    using Enterprise.Common.Services;
    using Enterprise.Common.Utilities;
    using Enterprise.Configuration;
    using Enterprise.Configuration.Persistence;
    using Enterprise.Configuration.Subsets.Logging;
    using Enterprise.Configuration.Subsets.Miscellaneous;
    using Enterprise.Configuration.UpdateNotifications;
    using Enterprise.Configuration.Validation;
    using Enterprise.Logging.TraceListeners;

    public sealed class CsvFileLoggerContainer<TCsvLogging> : LiteContainerBase
    {
        /// <summary>
        /// Resolves the registered CSV data logger; the listener's factory also calls it to get the
        /// file header.
        /// </summary>
        public Func<ICsvDataLogger<TCsvLogging>> CsvLogger { get; }
        /// <summary>
        /// Category attached to every CSV line written through the logger.
        /// </summary>
        private const string Category = "Kernel";
        private readonly Func<ILogger> _messageProcessingLogger;

        private readonly Func<ConfigurableRollingFileTraceListener> _messageProcessingRollingFileTraceListener;

        private readonly Func<SubsetTypeManager> _typeManager;
        private readonly Func<IConfigurationManager> _configManager;
        private readonly Func<IAfterSubsetUpdatedEventSource> _subsetUpdatedEventSource;

        public CsvFileLoggerContainer(
            ILiteContainerContentManager container,
            Func<IPathResolver> pathResolver,
            Func<ICurrentTimeProvider> timeProvider,
            Func<SubsetTypeManager> typeManager,
            Func<IConfigurationManager> configManager,
            Func<IAfterSubsetUpdatedEventSource> subsetUpdatedEventSource,
            string logsFolderName,
            string innerLogFolderName,
            string logFileNamingPattern,
            Func<IEnumerable> logHeaders,
            Func<IComponentLogger> logger,
            Func<IFallbackManager> loggingFallbackManager,
            Func<Enterprise.Common.Localizing.IResourceProvider> resourceProvider,
            string logExtensionWithDot = ".csv")
            : base(container)
        {
            // These must be set before any persistence-aware factory runs, because
            // RegisterSingletonWithPersistenceManager reads them through lambdas.
            _typeManager = typeManager;
            _configManager = configManager;
            _subsetUpdatedEventSource = subsetUpdatedEventSource;

            // The log folder is the path resolver's resolution of logsFolderName. The header comes
            // from CsvLogger(), which is assigned at the end of this constructor, so this factory
            // must not run before construction finishes.
            this._messageProcessingRollingFileTraceListener = this.RegisterSingletonWithPersistenceManager(
                () => new ConfigurableRollingFileTraceListener(
                    new LoggerConfiguration
                    {
                        RelativeLogPath = pathResolver().Resolve(logsFolderName),
                        InnerLogFolderName = innerLogFolderName,
                        LogNamePrefix = logFileNamingPattern,
                        LogExtensionWithDot = logExtensionWithDot
                    },
                    new WritingOnlyMessageFormatter(),
                    this.CsvLogger().Header,
                    timeProvider(),
                    Constants.CsvFileEncoding,
                    logger(),
                    loggingFallbackManager(),
                    resourceProvider(),
                    pathResolver().GetInitialPath()),
                (configurer, traceListener) => configurer
                    .AddPersistedProperty(() => traceListener.LoggerFolderSettingsSubset, false)
                    .AddPersistedProperty(() => traceListener.DebuggingSettings, false));

            // The Logger writes through the listener obtained from the factory above.
            this._messageProcessingLogger = this.RegisterSingleton<ILogger>(
                () => new Logger(this._messageProcessingRollingFileTraceListener(), true));

            // The message logger is fetched inside the write delegate, at write time, not when the
            // CsvDataLogger is built. Because the listener's factory calls CsvLogger() for its
            // header, resolving the logger eagerly here would make creating the CSV logger require
            // itself.
            CsvLogger = this.RegisterSingleton<ICsvDataLogger<TCsvLogging>>(
                () => new CsvDataLogger<TCsvLogging>(
                    message =>
                        this._messageProcessingLogger().Write(
                            message,
                            EventSeverity.Information,
                            Category,
                            0),
                    logHeaders()));
        }

        /// <summary>
        /// Shorter form: logs go under the resolved "logs" folder, string.Empty is passed as the
        /// inner folder name, and Enumerable.Empty&lt;object&gt;, passed as a method group, serves
        /// as the Func&lt;IEnumerable&gt; yielding an empty header list.
        /// </summary>
        public CsvFileLoggerContainer(
            ILiteContainerContentManager container,
            Func<IPathResolver> pathResolver,
            Func<ICurrentTimeProvider> timeProvider,
            Func<SubsetTypeManager> typeManager,
            Func<IConfigurationManager> configManager,
            Func<IAfterSubsetUpdatedEventSource> subsetUpdatedEventSource,
            string logFileNamingPattern,
            Func<IComponentLogger> logger,
            Func<IFallbackManager> loggingFallbackManager,
            Func<Enterprise.Common.Localizing.IResourceProvider> resourceProvider,
            string logExtensionWithDot = ".csv")
            : this(
                container,
                pathResolver,
                timeProvider,
                typeManager,
                configManager,
                subsetUpdatedEventSource,
                "logs",
                string.Empty,
                logFileNamingPattern,
                Enumerable.Empty<object>,
                logger,
                loggingFallbackManager,
                resourceProvider,
                logExtensionWithDot)
        {
        }

        /// <summary>
        /// Forwards to ContainerUtilities with the container and deferred accessors for the type
        /// manager (passed twice), the configuration manager and the update event source. The
        /// configure callback receives the created object so it can declare which of its properties
        /// are persisted.
        /// </summary>
        private Func<TInterface> RegisterSingletonWithPersistenceManager<TInterface, TClass>(
            Func<TClass> createObject,
            Action<IInitializedPersistenceManagerConfigurator, TClass> configurePersistenceManager)
            where TClass : TInterface
        {
            return
                ContainerUtilities.RegisterSingletonWithPersistenceManager<TInterface, TClass>(
                    Container,
                    () => this._typeManager(),
                    () => this._typeManager(),
                    () => this._configManager(),
                    () => this._subsetUpdatedEventSource(),
                    createObject,
                    configurePersistenceManager);
        }

        /// <summary>
        /// Overload that registers a concrete class under its own type.
        /// </summary>
        private Func<TClass> RegisterSingletonWithPersistenceManager<TClass>(
            Func<TClass> createObject,
            Action<IInitializedPersistenceManagerConfigurator, TClass> configurePersistenceManager)
        {
            return this.RegisterSingletonWithPersistenceManager<TClass, TClass>(
                createObject,
                configurePersistenceManager);
        }
    }
}
