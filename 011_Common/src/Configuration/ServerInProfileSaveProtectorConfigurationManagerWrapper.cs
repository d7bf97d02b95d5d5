namespace Common.Configuration
{
    using System;

    using Enterprise.Common.Logging;
    using Enterprise.Configuration;
    using Enterprise.Configuration.SubsetTraits;
    using Enterprise.Configuration.Persistence;
    using Enterprise.Common;

    /// <summary>
    /// Protects the server from saving a subset to wrapped configuration manager if it is supposed to be profilable and server is in profile
    /// </summary>
    public sealed class ServerInProfileSaveProtectorConfigurationManagerWrapper : IConfigurationManager
    {
        private readonly IComponentLogger _logger;

        private readonly IServerProfileStatusProvider _serverProfileStatusProvider;

        private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;

        private readonly ISubsetTypeManager _subsetTypeManager;

        private readonly IConfigurationManager _wrappedConfigurationManager;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wrappedConfigurationManager">Wrapped configuration manager</param>
        /// <param name="subsetDescriptionProvider">Subset description provider</param>
        /// <param name="subsetTypeManager">Subset type manager</param>
        /// <param name="serverProfileStatusProvider">Server profile status provider</param>
        /// <param name="logger">Logger for the component</param>
        public ServerInProfileSaveProtectorConfigurationManagerWrapper(IConfigurationManager wrappedConfigurationManager, ISubsetDescriptionProvider subsetDescriptionProvider, ISubsetTypeManager subsetTypeManager, IServerProfileStatusProvider serverProfileStatusProvider, IComponentLogger logger)
        {
            this._subsetDescriptionProvider = subsetDescriptionProvider;
            this._wrappedConfigurationManager = wrappedConfigurationManager;
            this._subsetTypeManager = subsetTypeManager;
            this._serverProfileStatusProvider = serverProfileStatusProvider;
            this._logger = logger;
        }

        /// <summary>
        /// Loads and returns the subset with the given subset interface.
        /// </summary>
        /// <param name="subsetInterface">The subset interface.</param>
        /// <returns>The subset implementing the given subset interface.</returns>
        public object Load(Type subsetInterface)
        {
            // Loads pass through unchanged; only saves are filtered.
            return this._wrappedConfigurationManager.Load(subsetInterface);
        }

        /// <summary>
        /// Saves the given subset.
        /// </summary>
        /// <param name="subset">The subset.</param>
        public void Save(object subset)
        {
            // The subset's implemented interface is looked up because the description provider is
            // keyed by interface, not by the concrete runtime type of the subset.
            var subsetDescription = this._subsetDescriptionProvider[this._subsetTypeManager.GetImplementedInterface(subset.GetType())];
            // While the server is in a profile, profilable settings come from the profile folder,
            // so a local save would be overwritten or hidden. The save is dropped silently, and
            // the caller gets no error.
            if (SubsetsInformation.TraitsHelper.IsProfilableSubset(subsetDescription) && this._serverProfileStatusProvider.GetServerProfileStatus().IsProfileEnabled)
            {
                // The message is logged only at verbose level, so callers wanting a record of
                // skipped saves must enable verbose logging.
                this._logger.WriteVerbose(string.Format("The {0} subset was not saved as the server is in profile", subset.GetType()));
                return;
            }

            this._wrappedConfigurationManager.Save(subset);
        }
    }
}
