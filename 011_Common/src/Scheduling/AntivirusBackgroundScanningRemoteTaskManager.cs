/*
 * Background-scanning variant of the remote scanning task manager. All run, abort and state logic
 * lives in the base class, and this type only fixes the remote task name it addresses.
 */
using Common.Logging;
using Enterprise.Common.Scheduling;
using Enterprise.Scheduling.Remote;

namespace Common.Scheduling
{
    public sealed class AntivirusBackgroundScanningRemoteTaskManager : AntivirusScanningRemoteTaskManagerBase,
                                                                       IAntivirusBackgroundScanningRemoteTaskManager
    {
        public AntivirusBackgroundScanningRemoteTaskManager(IRemoteTaskManager remoteTaskManager,
                                                            IAntivirusScanningTaskEventsLogger
                                                                antivirusScanningTaskEventsLogger)
            : base(remoteTaskManager, antivirusScanningTaskEventsLogger, "backgroundScanning")
        {
        }
    }
}
