/*
 * WCF contract that runs or aborts a remote antivirus scanning task and reads its TaskState; none
 * of the three operations takes arguments.
 */
using System.ServiceModel;

using Enterprise.Scheduling.Remote;

namespace Common.Scheduling
{
    [ServiceContract]
    public interface IAntivirusScanningRemoteTaskManager
    {
        [OperationContract]
        void Run();

        [OperationContract]
        void Abort();

        [OperationContract]
        TaskState GetState();
    }
}
