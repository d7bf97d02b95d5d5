/*
 * Read-only flag that tells callers whether shutdown has started.
 */
namespace Common.ShutdownStatus
{
    public interface IShutdownStatusChecker
    {
        bool IsShutdownStarted { get; }
    }
}
