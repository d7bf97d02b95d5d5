/*
 * Creates role-to-SID providers for a profile, given either its role settings or its name.
 */
using Configuration.SecurityForExchange.Profiles;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface IProfileRoleSidProviderFactory
    {
        IRoleSidProvider Create(IProfileRolesSettings profileSettings);
        IRoleSidProvider Create(string profileName);
    }
}
