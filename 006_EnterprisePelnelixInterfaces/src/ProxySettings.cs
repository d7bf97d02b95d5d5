namespace Enterprise.Pelnelix.Interfaces
{
    /// <summary>
    /// Represents proxy settings.
    /// </summary>
    [System.Serializable]
    public class ProxySettings
    {
        /// <summary>
        /// Constructs <see cref="ProxySettings"/>.
        /// </summary>
        public ProxySettings()
        {
            // Strings start empty rather than null, ProxyPort stays 0, and every flag, including
            // UseIESetting, stays false.
            ProxyAddress = string.Empty;
            User = string.Empty;
            Password = string.Empty;
            UseProxy = false;
        }

        /// <summary>
        /// Constructs <see cref="ProxySettings"/>.
        /// </summary>
        /// <param name="useIESetting">Attempts to use IE proxy settings.</param>
        public ProxySettings(bool useIESetting):this()
        {
            // this() runs first, so all other members already hold the defaults above when the
            // flag is set.
            UseIESetting = useIESetting;
        }

        /// <summary>
        /// Constructs <see cref="ProxySettings"/>.
        /// </summary>
        /// <param name="proxyAddress">Proxy address.</param>
        /// <param name="proxyPort">Proxy port.</param>
        /// <param name="useProxy">Use proxy.</param>
        /// <param name="useProxyAuthentification">Use proxy authentification.</param>
        /// <param name="bypassProxyForLocalAdresses">Bypass proxy for local addresses.</param>
        /// <param name="user">User login.</param>
        /// <param name="password">User's password.</param>
        public ProxySettings(bool useProxy, string proxyAddress, int proxyPort, bool useProxyAuthentification, bool bypassProxyForLocalAdresses, string user, string password)
        {
            // This overload does not chain to the parameterless one, so UseIESetting stays false
            // and null strings passed in are kept as null.
            UseProxy = useProxy;
            ProxyAddress = proxyAddress;
            ProxyPort = proxyPort;
            UseProxyAuthentification = useProxyAuthentification;
            BypassProxyForLocalAdresses = bypassProxyForLocalAdresses;
            // User and Password are stored as plain strings in a serializable object, so they
            // travel with any serialized copy.
            User = user;
            Password = password;
        }

        /// <summary>
        /// Gets or sets whether to use proxy.
        /// </summary>
        public bool UseProxy { get; set; }

        /// <summary>
        /// Gets or sets proxy address.
        /// </summary>
        public string ProxyAddress { get; set; }

        /// <summary>
        /// Gets or sets proxy port.
        /// </summary>
        public int ProxyPort { get; set; }

        /// <summary>
        /// Gets or sets whether to use proxy authentification.
        /// </summary>
        public bool UseProxyAuthentification { get; set; }

        /// <summary>
        /// Gets or sets whether bypass proxy for local addresses.
        /// </summary>
        public bool BypassProxyForLocalAdresses { get; set; }

        /// <summary>
        /// User login.
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// User's password.
        /// </summary>
        public string Password { get; set; }
        
        /// <summary>
        /// Attempts to use IE proxy settings.
        /// </summary>
        public bool UseIESetting { get; set; }
    }
}
