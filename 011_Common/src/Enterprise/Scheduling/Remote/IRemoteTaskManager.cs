namespace Enterprise.Scheduling.Remote
{
    /// <summary>
    /// Runs, aborts and reads the state of the scheduler's tasks, each named by its id.
    /// </summary>
    public interface IRemoteTaskManager
    {
        void RunTask(string taskId);

        void AbortTask(string taskId);

        TaskState GetTaskState(string taskId);
    }
}
