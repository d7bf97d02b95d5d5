using Enterprise.Common.Services;
using Enterprise.Configuration;
using Enterprise.Configuration.UpdateNotifications;

namespace Enterprise.Ui.Mmc.ConnectionManagement
{
    /// <summary>
    /// What the screens of a connected server share: the provider of the server's services and the configuration,
    /// in which the subsets kept for the console's user stay on the console, with the events of its updates.
    /// </summary>
    public sealed class ServerConnection
    {
        public ServerConnection(string serverName, IProvider provider, IConfigurationManager configurationManager, ISubsetUpdatesEventSource subsetUpdatesEventSource,
            ISubsetUpdatedEventRaiser serverSubsetUpdatedEventRaiser)
        {
            ServerName = serverName;
            Provider = provider;
            ConfigurationManager = configurationManager;
            SubsetUpdatesEventSource = subsetUpdatesEventSource;
            ServerSubsetUpdatedEventRaiser = serverSubsetUpdatedEventRaiser;
        }

        public string ServerName { get; private set; }

        public IProvider Provider { get; private set; }

        public IConfigurationManager ConfigurationManager { get; private set; }

        public ISubsetUpdatesEventSource SubsetUpdatesEventSource { get; private set; }

        /// <summary>
        /// Raises the update of subsets that the server changed on its own: they are read from the server anew.
        /// </summary>
        public ISubsetUpdatedEventRaiser ServerSubsetUpdatedEventRaiser { get; private set; }
    }
}
