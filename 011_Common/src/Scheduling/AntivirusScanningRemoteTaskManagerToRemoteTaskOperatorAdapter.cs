/*
 * Forwards each IRemoteTaskOperator call unchanged to an IAntivirusScanningRemoteTaskManager, so
 * the scanning task can be driven wherever a generic remote task operator is expected.
 */
using Enterprise.Scheduling.Remote;

namespace Common.Scheduling
{
    public sealed class AntivirusScanningRemoteTaskManagerToRemoteTaskOperatorAdapter : IRemoteTaskOperator
    {
        private readonly IAntivirusScanningRemoteTaskManager _antivirusScanningRemoteTaskManager;


        public AntivirusScanningRemoteTaskManagerToRemoteTaskOperatorAdapter(IAntivirusScanningRemoteTaskManager antivirusScanningRemoteTaskManager)
        {
            _antivirusScanningRemoteTaskManager = antivirusScanningRemoteTaskManager;
        }


        /// <summary>
        /// There is no error handling here: exceptions from the wrapped manager reach the caller as
        /// they are.
        /// </summary>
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
