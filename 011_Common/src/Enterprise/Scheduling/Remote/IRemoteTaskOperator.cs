namespace Enterprise.Scheduling.Remote
{
    /// <summary>
    /// Runs, aborts and reads the state of one task of the scheduler.
    /// </summary>
    public interface IRemoteTaskOperator
    {
        void Run();

        void Abort();

        TaskState GetState();
    }
}
