using Enterprise.Pelnelix.Interfaces;

namespace Enterprise.AI.Interfaces
{
    /// <summary>
    /// The cloud reputation client, as far as the product hands it its settings: it takes the proxy
    /// settings through which it reaches the cloud.
    /// </summary>
    public interface ICytazoInfrastructure : IProxySettingsConsumer
    {
    }
}
