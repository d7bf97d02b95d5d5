using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Enterprise.Common.Services.Wcf
{
    /// <summary>
    /// Holds the channel factory of a WCF service, made from the service's endpoint description.
    /// </summary>
    public abstract class WcfServiceWrapperBase<TService, TChannelFactory> : IDisposable
        where TService : class
        where TChannelFactory : ChannelFactory
    {
        private TChannelFactory _channelFactory;

        /// <summary>
        /// Makes the channel factory for the endpoint that <paramref name="endpointDescriber"/> gives for
        /// <paramref name="serviceType"/>.
        /// </summary>
        protected void Initialize(Type serviceType, IWcfServiceEndpointDescriber endpointDescriber)
        {
            _channelFactory = CreateChannelFactory(serviceType, endpointDescriber.CreateBinding(), endpointDescriber.CreateEndpointAddress(serviceType));
        }

        public TService CreateChannel()
        {
            return CreateChannel(_channelFactory);
        }

        /// <summary>
        /// Closes the channel factory, and with it its channels; a factory in the faulted state is aborted.
        /// </summary>
        public void Dispose()
        {
            if (_channelFactory == null)
            {
                return;
            }

            try
            {
                _channelFactory.Close();
            }
            catch (CommunicationException)
            {
                _channelFactory.Abort();
            }
            catch (TimeoutException)
            {
                _channelFactory.Abort();
            }
        }

        protected abstract TChannelFactory CreateChannelFactory(Type serviceType, Binding binding, EndpointAddress address);

        protected abstract TService CreateChannel(TChannelFactory channelFactory);
    }
}
