using System.IO;
using System.ServiceModel;
using Enterprise.Configuration;
using Enterprise.Configuration.Transport;

namespace ServerStandIn
{
    /// <summary>
    /// Stands in for the product server's services that the console calls, as one class: Mono's net.tcp transport opens a
    /// listener for each service host and cannot share the port, so all of them are hosted once, at the endpoints of
    /// their contracts. Each part of the class serves its own contracts.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public sealed partial class ServerServices : ISettingsService
    {
        private readonly ISettingsService _settings;
        private readonly IConfigurationManager _configuration;
        private readonly IObjectCreator _objectCreator;

        /// <param name="seed">The folder of the seeded data.</param>
        /// <param name="settings">The settings service over the server's configuration.</param>
        /// <param name="configuration">The server's configuration, which the services keep their lists in.</param>
        /// <param name="objectCreator">Makes the subsets and their items.</param>
        public ServerServices(string seed, ISettingsService settings, IConfigurationManager configuration, IObjectCreator objectCreator)
        {
            _settings = settings;
            _configuration = configuration;
            _objectCreator = objectCreator;
            LoadLicensingState(Path.Combine(seed, "licensing.xml"));
        }

        public string GetSerializedSettings(string settingsTypeName)
        {
            return _settings.GetSerializedSettings(settingsTypeName);
        }

        public void SetSerializedSettings(string settingsTypeName, string serializedSettings)
        {
            _settings.SetSerializedSettings(settingsTypeName, serializedSettings);
        }
    }
}
