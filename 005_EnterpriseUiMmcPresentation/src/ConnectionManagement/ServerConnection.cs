using Enterprise.Common.Services;
using Enterprise.Configuration;

namespace Enterprise.Ui.Mmc.ConnectionManagement
{
    /// <summary>
    /// What the screens of a connected server share: the provider of the server's services and the configuration,
    /// in which the subsets kept for the console's user stay on the console.
    /// </summary>
    public sealed class ServerConnection
    {
        public ServerConnection(string serverName, IProvider provider, IConfigurationManager configurationManager)
        {
            ServerName = serverName;
            Provider = provider;
            ConfigurationManager = configurationManager;
        }

        public string ServerName { get; private set; }

        public IProvider Provider { get; private set; }

        public IConfigurationManager ConfigurationManager { get; private set; }
    }
}
