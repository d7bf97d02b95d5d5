/*
 * Builds the product user roles object for the settings of a given profile.
 */
using Configuration.SecurityForExchange.Profiles;
using Enterprise.Common;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface IProductUserRolesFactory
    {
        IProductUserRoles CreateUserRoles(IProfileSettings profile);
    }
}
