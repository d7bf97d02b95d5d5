/*
 * Holds a one-way shutdown flag: once StartShutdown runs, IsShutdownStarted stays true.
 */
namespace Common.ShutdownStatus
{
    public sealed class ShutdownStatusManager : IShutdownStatusChecker
    {
        public bool IsShutdownStarted { get; private set; }

        public void StartShutdown()
        {
            IsShutdownStarted = true;
        }
    }
}
