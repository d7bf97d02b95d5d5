/*
 * Describes how to reach a WCF service over net.tcp: the binding to use and the address for each
 * contract. Every contract of one describer shares the same server, port, path prefix, security
 * mode and transfer mode. The address path ends with the contract's type name.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace Enterprise.Common.Services.Wcf
{
    /// <summary>
    /// A WCF service reached over TCP at net.tcp://server:port/prefix/contract name.
    /// </summary>
    public class WcfServiceTcpEndpointDescriber : IWcfServiceEndpointDescriber
    {
        private readonly string _serverName;
        private readonly int _port;
        private readonly string _servicePrefix;
        private readonly SecurityMode _securityMode;
        private readonly TransferMode _transferMode;
        private readonly bool _allowAnonymousUsers;

        /// <summary>
        /// The defaults are transport security, buffered transfer and Windows client credentials.
        /// </summary>
        public WcfServiceTcpEndpointDescriber(string serverName, int port, string servicePrefix)
            : this(serverName, port, servicePrefix, SecurityMode.Transport, TransferMode.Buffered, false)
        {
        }

        /// <param name="allowAnonymousUsers">Whether callers need no Windows credentials.</param>
        public WcfServiceTcpEndpointDescriber(string serverName, int port, string servicePrefix, SecurityMode securityMode, TransferMode transferMode, bool allowAnonymousUsers)
        {
            // A null or empty server name falls back to localhost.
            _serverName = string.IsNullOrEmpty(serverName) ? "localhost" : serverName;
            _port = port;
            _servicePrefix = servicePrefix;
            _securityMode = securityMode;
            _transferMode = transferMode;
            _allowAnonymousUsers = allowAnonymousUsers;
        }

        public Binding CreateBinding()
        {
            // Subsets travel as one string each, as large as the settings they hold.
            var binding = new NetTcpBinding(_securityMode)
            {
                TransferMode = _transferMode, MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue, ReaderQuotas = XmlDictionaryReaderQuotas.Max
            };
            // Without anonymous access, callers must authenticate with Windows credentials at the
            // transport level. With it, no client credential is asked for.
            binding.Security.Transport.ClientCredentialType = _allowAnonymousUsers ? TcpClientCredentialType.None : TcpClientCredentialType.Windows;
            return binding;
        }

        public EndpointAddress CreateEndpointAddress(Type serviceType)
        {
            return new EndpointAddress(new UriBuilder(Uri.UriSchemeNetTcp, _serverName, _port, _servicePrefix + "/" + serviceType.Name).Uri);
        }
    }
}
