/*
 * WCF counterpart of the execution-context getter; the property's getter is itself marked as a
 * service operation.
 */
namespace Enterprise.Common.Services
{
    using System.ServiceModel;

    [ServiceContract]
    public interface ITimeShiftedExecutionContextGetter
    {
        [OperationContract]
        string GetCurrentExecutionContext();

        bool IsCurrentExecutionContextDefined { [OperationContract] get; }
    }
}
