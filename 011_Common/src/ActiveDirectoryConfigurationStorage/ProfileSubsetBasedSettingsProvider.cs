/*
 * Reads profile role settings from the profiles roles list subset. It calls the configuration
 * manager factory and loads the subset anew on every call, and holds nothing between calls.
 */
namespace Common.ActiveDirectoryConfigurationStorage
{
    using System;
    using System.Linq;

    using Enterprise.Configuration;

    using global::Configuration.SecurityForExchange.Profiles;

    /// <summary>
    /// Class providing access to profile settings stored in IProfilesRolesListSubset
    /// </summary>
    public sealed class ProfileSubsetBasedSettingsProvider : IProfileSettingsProvider
    {
        private readonly Func<IConfigurationManager> _configurationManagerFactory;

        public ProfileSubsetBasedSettingsProvider(Func<IConfigurationManager> configurationManagerFactory)
        {
            _configurationManagerFactory = configurationManagerFactory;
        }

        public IProfileRolesSettings GetSettings(string profileName)
        {
            var rolesListSubset = _configurationManagerFactory().Load<IProfilesRolesListSubset>();
            // The result of GetProfileRolesByNameOrDefault is returned as is, so for an unknown
            // name the caller gets that method's default rather than an exception from this class.
            return rolesListSubset.GetProfileRolesByNameOrDefault(profileName);
        }

        public IProfileRolesSettings[] GetAllSettings()
        {
            var rolesListSubset = _configurationManagerFactory().Load<IProfilesRolesListSubset>();
            // ToArray copies the profiles into a new array.
            return rolesListSubset.Profiles.ToArray();
        }
    }
}
