/*
 * Looks up profile role settings by profile name, or returns the settings for every profile.
 */
using Configuration.SecurityForExchange.Profiles;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface IProfileSettingsProvider
    {
        IProfileRolesSettings GetSettings(string profileName);
        IProfileRolesSettings[] GetAllSettings();
    }
}
