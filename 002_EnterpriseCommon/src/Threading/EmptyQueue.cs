namespace Enterprise.Common.Threading
{
    /// <summary>
    /// A queue that nobody waits on: what is put in is dropped, so it stays empty.
    /// </summary>
    public sealed class EmptyQueue<T> : IBlockingQueue<T>
    {
        public void Enqueue(T item)
        {
        }
    }
}
