using Enterprise.AI.Interfaces;
using Enterprise.Configuration;
using Enterprise.Pelnelix.Interfaces;

namespace Enterprise.Scanning.Common.Cytazo
{
    /// <summary>
    /// Hands the proxy settings to the cloud reputation client; a subclass tells where they come
    /// from and when they are handed again.
    /// </summary>
    public abstract class CytazoProxySettingsUpdaterBase
    {
        private readonly ICytazoInfrastructure _cytazoInfrastructure;

        protected CytazoProxySettingsUpdaterBase(ICytazoInfrastructure cytazoInfrastructure, IConfigurationManager configurationManager)
        {
            _cytazoInfrastructure = cytazoInfrastructure;
            ConfigurationManager = configurationManager;
        }

        protected IConfigurationManager ConfigurationManager { get; private set; }

        protected abstract ProxySettings GetProxySettings();

        /// <summary>
        /// Reads the settings anew and hands them to the client.
        /// </summary>
        protected void UpdateCytazoProxySettings()
        {
            _cytazoInfrastructure.SetProxySettings(GetProxySettings());
        }
    }
}
