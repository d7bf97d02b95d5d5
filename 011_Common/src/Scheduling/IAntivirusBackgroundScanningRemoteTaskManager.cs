using System.ServiceModel;

namespace Common.Scheduling
{
    /// <summary>
    /// WCF contract for the background scanning task.
    /// </summary>
    [ServiceContract]
    public interface IAntivirusBackgroundScanningRemoteTaskManager : IAntivirusScanningRemoteTaskManager
    {
    }
}
