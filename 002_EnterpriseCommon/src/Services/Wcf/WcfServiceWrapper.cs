/*
 * Typed WCF client wrapper. The constructor hands TService and the endpoint describer to the base
 * Initialize. These overrides give the base a ChannelFactory for TService built from the binding
 * and address, and a channel created from that factory.
 */
using Enterprise.Common.Aspects.Attributes;
using System.ServiceModel;

namespace Enterprise.Common.Services.Wcf
{
    [ConstructorCalledOnlyOnceAspect]
    public sealed class WcfServiceWrapper<TService> : WcfServiceWrapperBase<TService, ChannelFactory<TService>>, IWcfServiceWrapper<TService>
        where TService : class
    {
        public WcfServiceWrapper(IWcfServiceEndpointDescriber wcfServiceEndpointDescriber)
        {
            Initialize(typeof(TService), wcfServiceEndpointDescriber);
        }

        /// <summary>
        /// serviceType is not used. The factory is typed by TService.
        /// </summary>
        protected override ChannelFactory<TService> CreateChannelFactory(
            System.Type serviceType,
            System.ServiceModel.Channels.Binding binding,
            EndpointAddress address)
        {
            return new ChannelFactory<TService>(binding, address);
        }

        protected override TService CreateChannel(ChannelFactory<TService> channelFactory)
        {
            return channelFactory.CreateChannel();
        }
    }
}
