/*
 * Lists the user roles that receive access. UserRoleExtensions maps most of them to well-known
 * group names.
 */
namespace Common.ActiveDirectoryConfigurationStorage
{
    public enum UserRole
    {
        ProductAdministrator,
        ProfileAdministrator,
        WatchdogService,
        AvOperator,
        AvSecurityOfficer,
        AuthenticatedUser
    }
}
