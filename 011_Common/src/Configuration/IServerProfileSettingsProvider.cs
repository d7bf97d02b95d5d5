/*
 * Reads the current server's profile or role settings via try methods, and lists fully qualified
 * names for the profile or standalone server.
 */
using Configuration.SecurityForExchange.Profiles;

namespace Common.Configuration
{
    public interface IServerProfileSettingsProvider
    {
        bool TryGetCurrentProfileSettings(out IProfileSettings profileSettings);
        bool TryGetCurrentProfileRolesSettings(out IProfileRolesSettings profileSettings);
        string[] GetCurrentProfileOrStandaloneServerFqdns();
    }
}
