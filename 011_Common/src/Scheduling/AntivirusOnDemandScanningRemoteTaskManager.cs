/*
 * On-demand scanning variant of the remote scanning task manager. It binds the base run, abort and
 * state operations to its own fixed remote task name.
 */
using Common.Logging;
using Enterprise.Common.Scheduling;
using Enterprise.Scheduling.Remote;

namespace Common.Scheduling
{
    public sealed class AntivirusOnDemandScanningRemoteTaskManager : AntivirusScanningRemoteTaskManagerBase,
                                                                     IAntivirusOnDemandScanningRemoteTaskManager
    {
        public AntivirusOnDemandScanningRemoteTaskManager(IRemoteTaskManager remoteTaskManager,
                                                          IAntivirusScanningTaskEventsLogger
                                                              antivirusScanningTaskEventsLogger)
            : base(remoteTaskManager, antivirusScanningTaskEventsLogger, "EwsOnDemandScanning")
        {
        }
    }
}
