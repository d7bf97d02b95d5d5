namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Creates job executers that take their jobs through a given queue.
    /// </summary>
    public interface IQueuedJobExecuterFactory
    {
        IJobExecuter CreateQueuedJobExecuter(IBlockingQueue<Job> queue);
    }
}
