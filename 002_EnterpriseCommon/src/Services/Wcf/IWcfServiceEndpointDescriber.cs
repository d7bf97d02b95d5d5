using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Enterprise.Common.Services.Wcf
{
    /// <summary>
    /// Where and how a WCF service is reached.
    /// </summary>
    public interface IWcfServiceEndpointDescriber
    {
        Binding CreateBinding();

        /// <summary>
        /// The address of the endpoint of the service with the contract <paramref name="serviceType"/>.
        /// </summary>
        EndpointAddress CreateEndpointAddress(Type serviceType);
    }
}
