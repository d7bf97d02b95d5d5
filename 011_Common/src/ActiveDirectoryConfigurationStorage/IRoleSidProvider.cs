/*
 * Resolves a user role to the security identifiers that hold it.
 */
using System.Security.Principal;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface IRoleSidProvider
    {
        SecurityIdentifier[] GetSidsForRole(UserRole role);
    }
}
