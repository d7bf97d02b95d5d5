/*
 * Builds the lite container of shared application services: installation path, UI and regional
 * cultures, localization resources, XML serializers, execution context, time providers, product
 * version and an optional reactive-test container. Each service is registered as a factory lambda
 * and exposed through a Func property. Most lambdas reach other services through those properties,
 * so they are resolved when a delegate is invoked, not in registration order. Only the
 * resource-provider applier is handed to the eager-objects initializer, and obsolete-member
 * warnings (CS0618) are suppressed for the whole file.
 */
using System;
using System.Globalization;

using Common.Localizing;

using Enterprise.Common;
using Enterprise.Common.Helpers;
using Enterprise.Common.Localizing;
using Enterprise.Common.LiteContainer;
using Enterprise.Common.LiteContainer.EagerInitialization;
using Enterprise.Common.Logging.ExecutionContext;
using Enterprise.Common.Utilities;
using Enterprise.Common.XmlSerialization;

#pragma warning disable 618
namespace Common.Containers
{
    /// <summary>
    /// Lite container for common components.
    /// </summary>
    public class CommonContainer : LiteContainerBase
    {
        /// <summary>
        /// When needLoadReactiveTestsContainer is false, the optional test container is not loaded
        /// and CommonReactiveTestContainerObject is set to a placeholder string instead.
        /// </summary>
        public CommonContainer(
            ILiteContainerContentManager container,
            IEagerObjectsInitializer eagerObjectsInitializer,
            bool needLoadReactiveTestsContainer = true)
            : base(container)
        {
            this.InstallationPath = this.RegisterSingleton(() => PathHelper.GetExecutingAssemblyDirectoryFullPath());

            // Kept in a local rather than a property, so only the UiCulture lambda that captures
            // it can reach it; it reads InstallationPath when invoked.
            var productLocalizationProvider = this.RegisterSingleton(
                () => new ProductLocalizationProvider(this.InstallationPath()));

            // The UI culture comes from the product localization provider, while
            // RegionalSettingsCulture below is CultureInfo.CurrentCulture, so the two can differ.
            this.UiCulture =
                this.RegisterSingleton(
                    () => productLocalizationProvider().CreateCultureInfo());

            this.RegionalSettingsCulture =
                this.RegisterSingleton(() => CultureInfo.CurrentCulture);

            this.ResourceProviderFactory =
                this.RegisterSingleton<IResourceProviderFactory>(() => new RenviliaResourcesProviderFactory());

            this.ResourceProvider =
                this.RegisterSingleton(
                () => this.ResourceProviderFactory().CreateResourceProvider(this.UiCulture()));

            // The applier is wrapped around the resource provider and given SetupResourceProvider
            // through Initialize; nothing else in this class reads this accessor.
            var resourceProviderApplier = this.RegisterSingleton(() => new ResourceProviderApplier(this.ResourceProvider()).Initialize(x => x.SetupResourceProvider()));

            // The eager initializer receives a callback that invokes the accessor, and this is the
            // only path in this class that causes the applier to be created.
            eagerObjectsInitializer.Add(() => resourceProviderApplier());

            // XmlSerializersCache is the outermost layer; it wraps the nullable-type-supporting
            // provider, which in turn wraps the provider for the "StoredSerializers" source.
            this.XmlSerializerProvider = this.RegisterSingleton(
                () => new XmlSerializersCache(new NullableTypesSupportingXmlSerializersProvider(new StoredXmlSerializersProvider("StoredSerializers"))));

            // CurrentTimeProvider is assigned further down, but the lambda reads the property only
            // when invoked, so that assignment must have run before this delegate is first called.
            this.CommonServices = this.RegisterSingleton(() => new CommonServices(this.ResourceProvider(), this.RegionalSettingsCulture(), this.CurrentTimeProvider()));

            this.ExecutionContextManager = this.RegisterSingleton<IExecutionContextManager>(() => new ExecutionContextManager());

            this.CurrentTimeProvider = this.RegisterSingleton(() => new ExecutionContextAwareManualDrivenCurrentTimeProvider(this.ExecutionContextManager()));

            this.CurrentTimeProviderFactory = this.RegisterSingleton<ICurrentTimeProviderFactory>(() => new CurrentTimeProviderFactory(this.CurrentTimeProvider()));

            this.ProductVersion = this.RegisterSingleton(() => new Version(AssemblyHelper.GetProductVersion()));

            // Computes the executing assembly directory again rather than reading
            // InstallationPath, so both start from the same directory through separate calls.
            this.InstallationPathResolver = this.RegisterSingleton<IPathResolver>(() => new PathResolver(PathHelper.GetExecutingAssemblyDirectoryFullPath()));

            // The reactive-test container is located by its type name and is given the underlying
            // content manager (base.Container) and this container itself.
            this.CommonReactiveTestContainerObject = needLoadReactiveTestsContainer
                ? OptionalContainerLoader.Load(
                    "Renvilia.Containers.ReactiveTests.Optional.CommonReactiveTestContainer",
                    base.Container,
                    this)
                : "stub";
        }

        /// <summary>
        /// Gets localization resource provider.
        /// </summary>
        public Func<IResourceProvider> ResourceProvider { get; private set; }

        /// <summary>
        /// Gets localization resource provider factory.
        /// </summary>
        public Func<IResourceProviderFactory> ResourceProviderFactory { get; private set; }
        
        /// <summary>
        /// Gets execution context manager instance.
        /// </summary>
        public Func<IExecutionContextManager> ExecutionContextManager { get; private set; }

        /// <summary>
        /// Gets regional settings culture.
        /// </summary>
        public Func<CultureInfo> RegionalSettingsCulture { get; private set; }

        /// <summary>
        /// Gets XML serializer provider.
        /// </summary>
        public Func<IXmlSerializerProvider> XmlSerializerProvider { get; private set; }

        /// <summary>
        /// Gets current time provider.
        /// </summary>
        public Func<ExecutionContextAwareManualDrivenCurrentTimeProvider> CurrentTimeProvider { get; private set; }

        /// <summary>
        /// Gets current time provider factory.
        /// </summary>
        public Func<ICurrentTimeProviderFactory> CurrentTimeProviderFactory { get; private set; }

        /// <summary>
        /// Gets user interface culture.
        /// </summary>
        public Func<CultureInfo> UiCulture { get; private set; }

        /// <summary>
        /// Gets Common services.
        /// </summary>
        public Func<CommonServices> CommonServices { get; private set; }

        /// <summary>
        /// Gets product version.
        /// </summary>
        public Func<Version> ProductVersion { get; private set; }

        /// <summary>
        /// Gets the installation path resolver.
        /// </summary>
        public Func<IPathResolver> InstallationPathResolver { get; private set; }

        /// <summary>
        /// Gets the installation path.
        /// </summary>
        public Func<string> InstallationPath { get; private set; }

        /// <summary>
        /// Gets common reactive test container object.
        /// </summary>
        public object CommonReactiveTestContainerObject { get; private set; }
    }
}
#pragma warning restore 618
