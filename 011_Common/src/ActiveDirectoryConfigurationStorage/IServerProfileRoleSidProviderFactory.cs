/*
 * Creates a role-to-SID provider without taking a profile name or settings.
 */
namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface IServerProfileRoleSidProviderFactory
    {
        IRoleSidProvider Create();
    }
}
