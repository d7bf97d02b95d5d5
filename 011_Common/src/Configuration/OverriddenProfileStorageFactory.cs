namespace Common.Configuration
{
    using System;
    using System.IO;

    using Enterprise.Configuration.Storage;
    using Enterprise.Configuration.SubsetTraits;
    using global::Configuration.SecurityForExchange.Profiles;

    /// <summary>
    /// Storage factory for file based storages providing profile override subset if needed
    /// </summary>
    public sealed class OverriddenProfileStorageFactory : IOverriddenProfileStorageFactory
    {
        private readonly string _configurationDirectory;

        private readonly bool _overrideAll;

        private readonly IServerProfileStatusProvider _profileStatusProvider;

        private readonly SerializableConfigurationStorageFactoryParameters _serializableConfigurationStorageFactoryParameters;

        private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configurationDirectory">The directory containing the subset override files</param>
        /// <param name="profileStatusProvider">The profile status provider.</param>
        /// <param name="serializableConfigurationStorageFactoryParameters">Configuration Storage factory parameters</param>
        /// <param name="subsetDescriptionProvider">The subset description provider</param>
        /// <param name="overrideAll">Indicates whether profilable subsets are overridden</param>
        public OverriddenProfileStorageFactory(string configurationDirectory, IServerProfileStatusProvider profileStatusProvider, SerializableConfigurationStorageFactoryParameters serializableConfigurationStorageFactoryParameters, ISubsetDescriptionProvider subsetDescriptionProvider, bool overrideAll)
        {
            this._overrideAll = overrideAll;
            this._subsetDescriptionProvider = subsetDescriptionProvider;
            this._configurationDirectory = configurationDirectory;
            this._serializableConfigurationStorageFactoryParameters = serializableConfigurationStorageFactoryParameters;
            this._profileStatusProvider = profileStatusProvider;
        }

        /// <summary>
        /// Creates the subset storage for the given subset interface.
        /// </summary>
        /// <param name="settingsType">The subset interface type.</param>
        /// <returns>A <see cref="ISubsetStorage"/> for the given subset.</returns>
        /// <exception cref="SubsetNotSupportedException">If the subset interface type is not supported.</exception>
        public ISubsetStorage CreateSubsetStorage(Type settingsType)
        {
            // Profile status is read again on every call, so a server that joins or leaves a
            // profile gets the matching folder without rebuilding this factory.
            return this.CreateFileStorageFactoryForProfile().CreateSubsetStorage(settingsType);
        }

        /// <summary>
        /// Indicates if this factory supports creating a subset storage for the given subset interface.
        /// </summary>
        /// <param name="settingsType">The subset interface type.</param>
        /// <returns><c>True</c> if supported, <c>False</c> otherwise.</returns>
        public bool CanHandleSubsetType(Type settingsType)
        {
            // All three conditions must hold: the factory must be built to override, the subset
            // must carry the profilable trait, and the server must be in a profile. Otherwise
            // another factory handles the subset and local settings stay in use.
            return this._overrideAll && SubsetsInformation.TraitsHelper.IsProfilableSubset(this._subsetDescriptionProvider[settingsType]) && this._profileStatusProvider.GetServerProfileStatus().IsProfileEnabled;
        }

        private TraitBasedFileStorageFactory CreateFileStorageFactoryForProfile()
        {
            // Each profile gets its own folder under "override\profiles" in the configuration
            // directory, so profiles never share files. For example, profile "P1" under "C:\cfg"
            // maps to "C:\cfg\override\profiles\P1".
            var path = Path.Combine(Path.Combine(this._configurationDirectory, @"override\profiles"), this._profileStatusProvider.GetServerProfileStatus().ProfileName);
            // The folder is created before the storage factory uses it, so the first save for a
            // new profile has somewhere to write. CreateDirectory does nothing if the folder
            // already exists.
            Directory.CreateDirectory(path);

            return new TraitBasedFileStorageFactory(path, this._serializableConfigurationStorageFactoryParameters, this._subsetDescriptionProvider);
        }
    }
}
