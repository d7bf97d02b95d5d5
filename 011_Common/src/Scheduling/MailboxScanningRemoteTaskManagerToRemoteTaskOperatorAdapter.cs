/*
 * Exposes a scanning remote task manager through the IRemoteTaskOperator interface, so code
 * written against the operator interface can drive a scanning task. Run, Abort and GetState are
 * forwarded one to one with no added logic.
 */
using Enterprise.Scheduling.Remote;

namespace Common.Scheduling
{
    public sealed class MailboxScanningRemoteTaskManagerToRemoteTaskOperatorAdapter : IRemoteTaskOperator
    {
        private readonly IAntivirusScanningRemoteTaskManager _antivirusScanningRemoteTaskManager;

        public MailboxScanningRemoteTaskManagerToRemoteTaskOperatorAdapter(
            IAntivirusScanningRemoteTaskManager antivirusScanningRemoteTaskManager)
        {
            _antivirusScanningRemoteTaskManager = antivirusScanningRemoteTaskManager;
        }

        public void Run()
        {
            _antivirusScanningRemoteTaskManager.Run();
        }

        public void Abort()
        {
            _antivirusScanningRemoteTaskManager.Abort();
        }

        public TaskState GetState()
        {
            return _antivirusScanningRemoteTaskManager.GetState();
        }
    }
}
