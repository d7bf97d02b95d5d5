/*
 * Checks whether a user, given by security identifier, belongs to a product user role.
 */
using System.Security.Principal;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface IDomainUserMemberOfUserRoleChecker
    {
        bool IsUserMemberOfRole(SecurityIdentifier userSecurityIdentifier, UserRole userRole);
    }
}
