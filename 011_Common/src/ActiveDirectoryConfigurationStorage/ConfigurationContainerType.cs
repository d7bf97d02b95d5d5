/*
 * Tells the global configuration container apart from a per-profile container.
 */
namespace Common.ActiveDirectoryConfigurationStorage
{
    public enum ConfigurationContainerType
    {
        Global,
        Profile
    }
}
