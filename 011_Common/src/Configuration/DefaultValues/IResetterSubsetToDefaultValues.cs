/*
 * WCF operation that resets a subset, named by its interface type name, to default values, with a
 * flag for keeping protection enabled.
 */
using System.ServiceModel;

namespace Common.Configuration.DefaultValues
{
    [ServiceContract]
    public interface IResetterSubsetToDefaultValues
    {
        [OperationContract]
        void ResetSubsetToDefaultValues(string subsetInterfaceTypeName, bool keepProtectionEnabled);
    }
}
