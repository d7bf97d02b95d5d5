/*
 * Lets callers get a remote configuration manager by server name alone, supplying a new
 * SubsetUpdatingNotifier on each call.
 */
using Enterprise.Configuration;
using Enterprise.Configuration.UpdateNotifications;

namespace Common.Configuration
{
    public static class RemoteConfigurationManagerFactoryExtensions
    {
        public static IConfigurationManager GetConfigurationManager(this IRemoteConfigurationManagerFactory factory, string serverName)
        {
            return factory.GetConfigurationManager(serverName, new SubsetUpdatingNotifier());            
        }
    }
}
