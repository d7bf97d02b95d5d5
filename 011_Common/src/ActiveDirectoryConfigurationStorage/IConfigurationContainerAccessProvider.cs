/*
 * Supplies role access rules for the global or a profile configuration container.
 */
namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface IConfigurationContainerAccessProvider
    {
        RoleAccess[] GetAccessForContainer(ConfigurationContainerType containerType);
    }
}
