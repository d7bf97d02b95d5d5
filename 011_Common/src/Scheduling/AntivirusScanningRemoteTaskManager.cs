/*
 * Exposes run, abort and state query for the remote task with id "backgroundScanning". Before each
 * run or abort request it records the caller's WCF login in the event log. State queries are not
 * logged.
 */
using Common.Logging;
using Enterprise.Common;
using Enterprise.Scheduling.Remote;

namespace Common.Scheduling
{
    public sealed class AntivirusScanningRemoteTaskManager : IAntivirusScanningRemoteTaskManager
    {
        private readonly IRemoteTaskManager               _remoteTaskManager;
        private readonly AntivirusScanningTaskEventLogLogger _antivirusScanningTaskEventLogLogger;


        public AntivirusScanningRemoteTaskManager(IRemoteTaskManager remoteTaskManager, AntivirusScanningTaskEventLogLogger antivirusScanningTaskEventLogLogger)
        {
            _remoteTaskManager = remoteTaskManager;
            _antivirusScanningTaskEventLogLogger = antivirusScanningTaskEventLogLogger;
        }


        public void Run()
        {
            // The attempt is logged before the remote call, so it is recorded even when RunTask
            // then throws.
            _antivirusScanningTaskEventLogLogger.LogUserTriedToRun(UserLoginExtractor.GetWcfUserLogin());

            _remoteTaskManager.RunTask("backgroundScanning");
        }

        public void Abort()
        {
            _antivirusScanningTaskEventLogLogger.LogUserTriedToAbort(UserLoginExtractor.GetWcfUserLogin());

            _remoteTaskManager.AbortTask("backgroundScanning");
        }

        public TaskState GetState()
        {
            return _remoteTaskManager.GetTaskState("backgroundScanning");
        }
    }
}
