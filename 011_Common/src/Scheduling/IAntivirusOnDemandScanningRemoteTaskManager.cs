using System.ServiceModel;

namespace Common.Scheduling
{
    /// <summary>
    /// WCF contract for the on-demand scanning task.
    /// </summary>
    [ServiceContract]
    public interface IAntivirusOnDemandScanningRemoteTaskManager : IAntivirusScanningRemoteTaskManager
    {
    }
}
