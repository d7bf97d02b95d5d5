using Enterprise.Common.Scheduling;

namespace Enterprise.Scheduling
{
    /// <summary>
    /// A task that the scheduler runs.
    /// </summary>
    public interface ITask
    {
        void Execute(TaskStartReason taskStartReason);

        void TryAbort();
    }
}
