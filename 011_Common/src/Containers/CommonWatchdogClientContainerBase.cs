/*
 * Serves as an abstract base for watchdog client containers, building its own startup environment
 * container and exposing that container's common services through forwarding properties. It also
 * builds an object store located at a "store" path under a data folder and registers a local
 * service provider for the watchdog pipeline endpoint. Subclasses supply the data folder path and
 * the object store's logger, and both are read only when the delegates that need them run.
 */
using System;
using System.IO;

using Common.Logging;

using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.LiteContainer;
using Enterprise.Common.Services;
using Enterprise.Common.Services.Wcf;
using Enterprise.Common.Utilities;
using Enterprise.ObjectStore;

namespace Common.Containers
{
    public abstract class CommonWatchdogClientContainerBase : LiteContainerBase
    {
        private readonly Func<IObjectStore> objectStore;
        private readonly Func<IPathResolver> _dataPathResolver;

        protected CommonWatchdogClientContainerBase(
            ILiteContainerContentManager container,
            Func<ILiteContainer, ILoggerEventsContainer> createLoggerEventsContainer,
            bool needLoadReactiveTestsContainer = true)
            : base(container)
        {
            this.StartupContainer = new StartupEnvironmentContainer(
                new StrictXmlOverridableLiteContainerFactory(new EmptyComponentLogger()),
                createLoggerEventsContainer,
                needLoadReactiveTestsContainer);

            // The path and logger lambdas read _dataPathResolver (assigned below) and the abstract
            // ObjectStoreComponentLogger only when invoked; only the ObjectStore accessor of the
            // nested container is kept.
            this.objectStore = new ObjectStoreContainer(
                container,
                () => this._dataPathResolver().Resolve("store"),
                () => this.ObjectStoreComponentLogger()).ObjectStore;

            this.RemoteServiceProvider = this.RegisterSingleton<IProvider>(() => new LocalServiceProvider(new WatchdogPipelineEndpointDescriber(false)));
            // The method group defers CreateDataPathResolver, and with it the abstract
            // GetDataFolderPath call, until the delegate is invoked.
            this._dataPathResolver = this.RegisterSingleton(this.CreateDataPathResolver);
        }

        protected abstract Func<IComponentLogger> ObjectStoreComponentLogger { get; }

        /// <summary>
        /// Gets localization resource provider.
        /// </summary>
        public Func<Enterprise.Common.Localizing.IResourceProvider> ResourceProvider
        { 
            get { return this.StartupContainer.CommonContainer.ResourceProvider; }
        }

        /// <summary>
        /// Gets object store instance.
        /// </summary>
        public Func<IObjectStore> ObjectStore { get { return this.objectStore; } }

        /// <summary>
        /// Gets remote service provider.
        /// </summary>
        protected Func<IProvider> RemoteServiceProvider { get; private set; }

        /// <summary>
        /// Gets current time provider.
        /// </summary>
        protected Func<ICurrentTimeProvider> CurrentTimeProvider
        {
            get
            {
                // Each get returns a new delegate that reads through
                // StartupContainer.CommonContainer at invocation time.
                return () => this.StartupContainer.CommonContainer.CurrentTimeProvider();
            }
        }

        protected Func<EventRegistry> LoggerEventRegistry
        {
            get
            {
                return this.StartupContainer.LoggerEventsContainer.LoggerEventRegistry;
            }
        }

        protected abstract string GetDataFolderPath();

        /// <summary>
        /// Gets startup environment container.
        /// </summary>
        protected StartupEnvironmentContainer StartupContainer { get; private set; }

        private Func<string> InstallationPath { get { return this.StartupContainer.CommonContainer.InstallationPath; } }

        private IPathResolver CreateDataPathResolver()
        {
            // Example: installation path C:\App and data folder Data give C:\App\Data; if
            // GetDataFolderPath returns a rooted path, Path.Combine uses that path alone.
            return new PathResolver(Path.Combine(
                this.InstallationPath(),
                this.GetDataFolderPath()));
        }
    }
}
