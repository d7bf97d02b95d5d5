/*
 * Produces an IConfigurationManager either from a server name or from an existing ISettingsService
 * transport; both overloads also take the raiser for subset-updated events.
 */
using Enterprise.Configuration;
using Enterprise.Configuration.Transport;
using Enterprise.Configuration.UpdateNotifications;

namespace Common.Configuration
{
    public interface IRemoteConfigurationManagerFactory
    {
        IConfigurationManager GetConfigurationManager(string serverName, ISubsetUpdatedEventRaiser subsetUpdatedEventRaiser);
        IConfigurationManager GetConfigurationManager(ISettingsService transport, ISubsetUpdatedEventRaiser subsetUpdatedEventRaiser);
    }
}
