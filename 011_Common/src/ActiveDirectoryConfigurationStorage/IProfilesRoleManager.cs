/*
 * Applies Active Directory access permissions for one profile's roles. It also applies global
 * permissions computed from a list of profiles' role settings.
 */
using Configuration.SecurityForExchange.Profiles;
using Enterprise.Common;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface IProfilesRoleManager
    {
        void SetProfileAccessPermissionsWithMissingObjectsInitialization(IProfileRolesSettings profileRolesSettings);
        void SetGlobalAccessPermissions(IProfileRolesSettings[] profileRolesList);
    }
}
