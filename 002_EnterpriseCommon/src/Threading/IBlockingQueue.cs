namespace Enterprise.Common.Threading
{
    /// <summary>
    /// A queue that one thread fills and another waits on, e.g. the events of shown dialogs that a test
    /// harness takes.
    /// </summary>
    public interface IBlockingQueue<in T>
    {
        void Enqueue(T item);
    }
}
