using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Enterprise.Common.Services.Wcf
{
    /// <summary>
    /// A WCF service of this machine reached over a named pipe at net.pipe://localhost/pipe name/contract name.
    /// </summary>
    public class WcfServicePipeEndpointDescriber : IWcfServiceEndpointDescriber
    {
        private readonly string _pipeName;
        private readonly bool _allowAnonymousUsers;

        /// <param name="allowAnonymousUsers">Whether callers need no Windows credentials.</param>
        public WcfServicePipeEndpointDescriber(string pipeName, bool allowAnonymousUsers)
        {
            _pipeName = pipeName;
            _allowAnonymousUsers = allowAnonymousUsers;
        }

        public Binding CreateBinding()
        {
            return new NetNamedPipeBinding(_allowAnonymousUsers ? NetNamedPipeSecurityMode.None : NetNamedPipeSecurityMode.Transport);
        }

        public EndpointAddress CreateEndpointAddress(Type serviceType)
        {
            return new EndpointAddress(new UriBuilder(Uri.UriSchemeNetPipe, "localhost", -1, _pipeName + "/" + serviceType.Name).Uri);
        }
    }
}
