/*
 * Builds the startup-phase dependency container. The constructor creates a container named Startup
 * and registers the common services, loggers, a job executer, an aggregated event-log trace
 * listener and configuration subsets stored in files. It then signals that registration is
 * complete. Each registration returns a factory delegate, which is exposed as a property or kept
 * in a private field. Later lambdas call earlier delegates, so the order inside RegisterObjects
 * matters. Disposing this object disposes the container.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Configuration.SecurityForExchange;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Common.LiteContainer;
using Enterprise.Common.LiteContainer.EagerInitialization;
using Enterprise.Common.Logging;
using Enterprise.Common.Scheduling;
using Enterprise.Common.Threading;
using Enterprise.Common.Threading.TimePollingExecutor;
using Enterprise.Configuration;
using Enterprise.Configuration.Cryptography;
using Enterprise.Configuration.Logging;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets.Miscellaneous;
using Enterprise.Configuration.Subsets.Subsets;
using Enterprise.Configuration.SubsetTraits;
using Enterprise.Logging;
using Enterprise.Logging.Aggregation;
using Enterprise.Logging.ComponentLogging;
using Enterprise.Logging.TraceListeners;
using StringResources;

namespace Common.Containers
{
    public sealed class StartupEnvironmentContainer : IDisposable
    {
        #region Fields...

        [NotNull]
        private readonly ILiteContainer _container;

        /// <summary>
        /// Passed on to CommonContainer when it is built in RegisterObjects. It defaults to true in
        /// the constructor.
        /// </summary>
        private readonly bool _needLoadReactiveTestsContainer;

        /// <summary>
        /// These three delegates are used only inside this class, to build the file storage factory
        /// and to load configuration subsets.
        /// </summary>
        private Func<ISubsetTypeManager> _subsetTypeManager;

        private Func<string> _configurationDirectory;

        private Func<ISubsetStorageFactory> _fileStorageFactory;

        #endregion

        #region Instance lifecycle...

        public StartupEnvironmentContainer(
            [NotNull] ILiteContainerFactory containerFactory,
            [NotNull] Func<ILiteContainer, ILoggerEventsContainer> createLoggerEventsContainer,
            bool needLoadReactiveTestsContainer = true)
        {
            // This must be assigned before RegisterObjects runs, because RegisterObjects reads it
            // when it creates CommonContainer.
            _needLoadReactiveTestsContainer = needLoadReactiveTestsContainer;
            _container = containerFactory.CreateContainer("Startup");
            var eagerObjectsInitializer = new EagerObjectsInitializer(_container);
            
            // The caller's delegate builds the logger events container from the new container. All
            // registrations finish here, before the container is told that provider registration
            // is complete.
            RegisterObjects(_container, eagerObjectsInitializer, createLoggerEventsContainer(_container));
           
            // Infrastructure...
            _container.OnProvidersRegistrationIsComplete();
        }

        #endregion

        #region Instance properties...

        /// <summary>
        /// Assigned first in RegisterObjects, because most later registrations take the resource
        /// provider, time provider, installation path resolver or XML serializer provider from it.
        /// </summary>
        public CommonContainer CommonContainer { get; private set; }

        public ILoggerEventsContainer LoggerEventsContainer { get; private set; }
        public Func<IComponentLogger> StartupEnvironmentLogger { get; private set; }
        public Func<ILogger> EmergencyLogger { get; private set; }

        public Func<IRenviliaDeploymentInformation> DeploymentInformation { get; private set; }

        public Func<IActiveDirectoryDomainControllerSubset> ActiveDirectoryDomainControllerSubset { get; private set; }        
        
        public Func<IDebuggingSettings> DebuggingSettings { get; private set; }        

        public Func<ITraceListener> AggregatedEventLogTraceListener { get; private set; }
        public Func<UnorderedJobExecuterFactory> UnorderedJobExecuterFactory { get; private set; }
        public Func<IJobExecuter> JobExecuter { get; private set; }

        #endregion

        public void Dispose()
        {
            _container.Dispose();
        }

        [DebuggerStepThrough]
        private void RegisterObjects(
            [NotNull] ILiteContainerContentManager container,
            [NotNull] IEagerObjectsInitializer eagerObjectsInitializer,
            [NotNull] ILoggerEventsContainer loggerEventsContainer)
        {
            // This must come first. The lambdas below call CommonContainer members when they run.
            CommonContainer = new CommonContainer(container, eagerObjectsInitializer, _needLoadReactiveTestsContainer);

            LoggerEventsContainer = loggerEventsContainer;
            UnorderedJobExecuterFactory = container.RegisterSingleton(() => new UnorderedJobExecuterFactory());

            // Kept local because only the JobExecuter registration uses this strategy.
            Func<BackgroundTaskJobExceptionHandlingStrategy> backgroundJobExceptionHandlingStrategy = container.RegisterSingleton(() => new BackgroundTaskJobExceptionHandlingStrategy());

            // The startup logger uses the fixed name "Kernel", together with the installer
            // event-log category and service name read from the resource provider.
            StartupEnvironmentLogger = container.RegisterSingleton<IComponentLogger>(() => 
                new StartupEmergencyLogger(
                    "Kernel",
                    CommonContainer.ResourceProvider().GetString_Installer_EventLogCategory(),
                    CommonContainer.ResourceProvider().GetString_Installer_ServiceName()));

            // The executer is created by the registered factory and wired to the background
            // exception strategy and the startup logger.
            JobExecuter = container.RegisterSingleton(() => UnorderedJobExecuterFactory().CreateJobExecuter(backgroundJobExceptionHandlingStrategy(), StartupEnvironmentLogger()));

            // An event-log listener with an allow-all filter at Verbose severity is wrapped in an
            // aggregating decorator. Same-text entries are grouped with a 30-minute span, and the
            // grouper's delayed work runs through a polling executer with a one-second interval on
            // top of JobExecuter. The outer filter applies the registry's "eventLog" event filter.
            AggregatedEventLogTraceListener = container.RegisterSingleton<ITraceListener>(() =>
                new TraceListenerAggregatingDecorator(
                    new CategoryEnabledEventLogTraceListener(
                        CommonContainer.ResourceProvider().GetString_Installer_ServiceName(),
                        CommonContainer.ResourceProvider().GetString_Installer_EventLogCategory(),
                        LoggerEventsContainer.LoggerCategoryCodesLookuper(),
                        new TraceListenerFilter(new AllowAllTraceByIdFilter(), EventSeverity.Verbose)),
                    new AggregatingSameTextEntriesGrouperFactory(
                        new TimePollingDelayedJobExecuter(
                            new DelayedJobExecuter(JobExecuter()),
                            TimeSpan.FromSeconds(1),
                            CommonContainer.CurrentTimeProvider()),
                        LoggerEventsContainer.LoggerEventRegistry(),
                        CommonContainer.CurrentTimeProvider(),
                        TimeSpan.FromMinutes(30),
                        FirstElementAggregationHandling.HandleSeparetely,
                        CommonContainer.ResourceProvider(),
                        CommonContainer.RegionalSettingsCulture()),
                    new TraceListenerFilter(
                        LoggerEventsContainer.LoggerEventRegistry()
                            .GetEventFilter("eventLog"),
                        EventSeverity.Verbose)));

            // Resolves the "Configuration" directory under the installation path. The file storage
            // factory uses it as its root.
            this._configurationDirectory = container.RegisterSingleton(() =>
                this.CommonContainer.InstallationPathResolver().Resolve("Configuration"));

            this._subsetTypeManager = container.RegisterSingleton<ISubsetTypeManager>(() => new SubsetTypeManager());

            // The storage factory serializes subsets as XML, using the subset type manager and the
            // common XML serializer provider. Its codec provider pairs a TransparentCodec with a
            // NotSupportedCodec. Configuration messages go to a console logger with fixed en-US
            // resources, independent of the regional settings culture.
            this._fileStorageFactory = container.RegisterSingleton<ISubsetStorageFactory>(() => new TraitBasedFileStorageFactory(
                this._configurationDirectory(), 
                new SerializableConfigurationStorageFactoryParameters(new XmlSubsetSerializerProvider(this._subsetTypeManager(), this.CommonContainer.XmlSerializerProvider()), new CryptographyCodecProvider(new TransparentCodec(), new NotSupportedCodec()), 
                    new ConfigurationLogger(new ConsoleComponentLogger<ConfigurationEventType>(),
                    (new StringResourcesProviderFactory()).CreateResourceProvider(new CultureInfo("en-US")))),
                new Configuration.SubsetsInformation.SubsetDescriptionProvider()));

            // All three subsets are read from files through LoadFileStoredSubset, which depends on
            // _fileStorageFactory and _subsetTypeManager being registered above.
            this.DeploymentInformation = container.RegisterSingleton(() => this.LoadFileStoredSubset<IRenviliaDeploymentInformation>());
            this.ActiveDirectoryDomainControllerSubset = container.RegisterSingleton(() => this.LoadFileStoredSubset<IActiveDirectoryDomainControllerSubset>());
            this.DebuggingSettings = container.RegisterSingleton(() => this.LoadFileStoredSubset<IDebuggingSettings>());

            // The emergency logger writes through the aggregated event-log listener, so its
            // entries pass through the same grouping and filtering.
            EmergencyLogger = container.RegisterSingleton<ILogger>(() => new Logger(AggregatedEventLogTraceListener(), true));
        }

        /// <summary>
        /// Creates a storage for the requested subset type and loads it. The storage is handed a
        /// delegate that builds the subset with default values, which it can call. The loaded
        /// object is then cast to TSubset.
        /// </summary>
        private TSubset LoadFileStoredSubset<TSubset>() where TSubset : class
        {
            var storage = this._fileStorageFactory().CreateSubsetStorage(typeof (TSubset));

            return (TSubset)storage.Load(() => this._subsetTypeManager().CreateObjectWithDefaultValues<TSubset>());
        }
    }
}
