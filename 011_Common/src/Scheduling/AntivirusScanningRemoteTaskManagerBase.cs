/*
 * Drives one named remote scanning task. Run and Abort first log which WCF caller attempted the
 * action, then forward the request to the remote task manager under the task name fixed by the
 * subclass. GetState queries that task without logging anything.
 */
using System.Security.Principal;
using Common.Logging;
using Enterprise.Common;
using Enterprise.Scheduling.Remote;

namespace Common.Scheduling
{
    public abstract class AntivirusScanningRemoteTaskManagerBase
    {
        private readonly IRemoteTaskManager _remoteTaskManager;

        private readonly IAntivirusScanningTaskEventsLogger _antivirusScanningTaskEventsLogger;

        private readonly string _taskName;

        protected AntivirusScanningRemoteTaskManagerBase(IRemoteTaskManager remoteTaskManager,
                                                         IAntivirusScanningTaskEventsLogger
                                                             antivirusScanningTaskEventsLogger,
                                                         string taskName)
        {
            _remoteTaskManager = remoteTaskManager;
            _antivirusScanningTaskEventsLogger = antivirusScanningTaskEventsLogger;
            _taskName = taskName;
        }

        public void Run()
        {
            // The attempt is logged before the remote call, so it is recorded even if RunTask then
            // fails.
            _antivirusScanningTaskEventsLogger.LogUserTriedToRun(UserLoginExtractor.GetWcfUserLogin());

            _remoteTaskManager.RunTask(_taskName);
        }

        public void Abort()
        {
            // Same order as Run: the attempt is logged before the abort is requested.
            _antivirusScanningTaskEventsLogger.LogUserTriedToAbort(UserLoginExtractor.GetWcfUserLogin());

            _remoteTaskManager.AbortTask(_taskName);
        }

        public TaskState GetState()
        {
            return _remoteTaskManager.GetTaskState(_taskName);
        }
    }
}
