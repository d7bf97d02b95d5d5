namespace Enterprise.Pelnelix.Interfaces
{
    /// <summary>
    /// Sets proxy settings.
    /// </summary>
    public interface IProxySettingsConsumer
    {
        /// <summary>
        /// ProxySettings is a mutable class, so its properties can still change after this call.
        /// </summary>
        void SetProxySettings(ProxySettings proxySettings);
    }
}
