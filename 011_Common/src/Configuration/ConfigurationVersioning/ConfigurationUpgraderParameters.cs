namespace Common.Configuration.ConfigurationVersioning
{
    using System;

    using global::Enterprise.Configuration;
    using global::Enterprise.Configuration.ClientHolder.Interfaces;
    using global::Enterprise.Configuration.Storage;
    using global::Enterprise.Configuration.SubsetTraits;
    using global::Enterprise.Common.Logging;

    /// <summary>
    /// Class containing parameters for configuration upgrader.
    /// </summary>
    public sealed class ConfigurationUpgraderParameters
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationUpgraderParameters" /> class.
        /// </summary>
        /// <param name="productVersion">The product version.</param>
        /// <param name="configurationManager">The configuration manager.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="subsetUpgraders">The subset upgraders.</param>
        /// <param name="subsetDescriptionProvider">The subset description provider.</param>
        /// <param name="previousProductVersionSubsetLoader">The previous product version subset loader.</param>
        /// <param name="previousSubsetStorageFactory">The storage factory of the previous product version's subsets.</param>
        /// <param name="subsetSerializerProvider">The subset serializer provider.</param>
        /// <param name="defaultSubsetProvider">The default subset provider.</param>
        /// <param name="useLastInstallationData">if set to <c>true</c> [use last installation data].</param>
        public ConfigurationUpgraderParameters(
            Version productVersion,
            IConfigurationManager configurationManager,
            IComponentLogger logger,
            ISubsetUpgrader[] subsetUpgraders,
            ISubsetDescriptionProvider subsetDescriptionProvider,
            ISubsetLoader previousProductVersionSubsetLoader,
            ISubsetStorageFactory previousSubsetStorageFactory,
            IXmlSubsetSerializerProvider subsetSerializerProvider,
            IDefaultSubsetProvider defaultSubsetProvider,
            bool useLastInstallationData)
        {
            // Every argument is stored as given, with no null check and no copy, so callers must
            // pass fully built collaborators and must not change the upgrader array afterwards.
            this.ProductVersion = productVersion;
            this.ConfigurationManager = configurationManager;
            this.Logger = logger;
            // The array is kept by reference; changing its contents later changes what this object
            // exposes.
            this.SubsetUpgraders = subsetUpgraders;
            this.SubsetDescriptionProvider = subsetDescriptionProvider;
            // Used to read settings written by the previous product version, which are the source
            // side of each upgrade.
            this.PreviousProductVersionSubsetLoader = previousProductVersionSubsetLoader;
            this.PreviousSubsetStorageFactory = previousSubsetStorageFactory;
            this.SubsetSerializerProvider = subsetSerializerProvider;
            // Paired with the serializer provider to decide whether a previous-version subset
            // still holds only default content, in which case it is not carried over.
            this.DefaultSubsetProvider = defaultSubsetProvider;
            // Only stored here; the flag is read by code elsewhere.
            this.UseLastInstallationData = useLastInstallationData;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the product version.
        /// </summary>
        public Version ProductVersion { get; }

        /// <summary>
        /// Gets the configuration manager.
        /// </summary>
        public IConfigurationManager ConfigurationManager { get; }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>The logger.</value>
        /// <value>The logger.</value>
        public IComponentLogger Logger { get; }

        /// <summary>
        /// Gets the subset upgraders.
        /// </summary>
        public ISubsetUpgrader[] SubsetUpgraders { get; }

        /// <summary>
        /// Gets the subset description provider.
        /// </summary>
        public ISubsetDescriptionProvider SubsetDescriptionProvider { get; }

        /// <summary>
        /// Gets the previous product version subset loader.
        /// </summary>
        public ISubsetLoader PreviousProductVersionSubsetLoader { get; }

        /// <summary>
        /// Gets the storage factory of the previous product version's subsets.
        /// </summary>
        public ISubsetStorageFactory PreviousSubsetStorageFactory { get; }

        /// <summary>
        /// Gets the subset serializer provider.
        /// </summary>
        public IXmlSubsetSerializerProvider SubsetSerializerProvider { get; }

        /// <summary>
        /// Gets the default subset provider.
        /// </summary>
        public IDefaultSubsetProvider DefaultSubsetProvider { get; }

        /// <summary>
        /// Gets a value indicating whether [use last installation data].
        /// </summary>
        /// <value><c>true</c> if [use last installation data]; otherwise, <c>false</c>.</value>
        /// <value>
        /// <c>true</c> if [use last installation data]; otherwise, <c>false</c>.
        /// </value>
        public bool UseLastInstallationData { get; }

        #endregion
    }
}
