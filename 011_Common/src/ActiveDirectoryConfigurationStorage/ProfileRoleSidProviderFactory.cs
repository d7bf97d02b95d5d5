namespace Common.ActiveDirectoryConfigurationStorage
{
    using Enterprise.Common.Logging;

    using global::Configuration.SecurityForExchange.Profiles;

    /// <summary>
    /// Default implementation of IProfileRoleSidProviderFactory that creates new instance of ProfileRoleSidProvider for
    /// given profile.
    /// </summary>
    public sealed class ProfileRoleSidProviderFactory : IProfileRoleSidProviderFactory
    {
        private readonly IProfileSettingsProvider _profileSettingsProvider;
        
        private readonly IComponentLogger _logger;

        public ProfileRoleSidProviderFactory(IProfileSettingsProvider profileSettingsProvider, IComponentLogger logger)
        {
            _profileSettingsProvider = profileSettingsProvider;

            _logger = logger;
        }

        /// <returns>
        /// ProfileRoleSidProvider instance that reads profile settings with given id. settings are read on
        /// GetSidsForRole call ensuring that profile created between calls will be found. 
        /// </returns>
        public IRoleSidProvider Create(string profileName)
        {
            // The lookup runs inside the lambda, so every GetSidsForRole call reloads the settings
            // by name and sees profiles created or changed after this provider was made.
            return new ProfileRoleSidProvider(() => _profileSettingsProvider.GetSettings(profileName), _logger);
        }

        /// <returns>
        /// ProfileRoleSidProvider instance that uses the given profile settings.
        /// </returns>
        public IRoleSidProvider Create(IProfileRolesSettings profileSettings)
        {
            // The given settings object is captured as it is. Later changes to the stored profile
            // are not seen, only changes made to this same object.
            return new ProfileRoleSidProvider(() => profileSettings, _logger);
        }
    }
}
