/*
 * WCF contract that returns the VSAPI version as an unsigned integer.
 */
using System.ServiceModel;

namespace Common.Configuration
{
    [ServiceContract]
    public interface IInterceptorSpecificInformationProvider
    {
        [OperationContract]
        uint GetVsapiVersion();
    }
}
