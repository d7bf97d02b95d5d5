using System;
using System.Threading;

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

        /// <summary>
        /// Nothing is ever put in, so the wait always runs out.
        /// </summary>
        public T Dequeue(TimeSpan timeout)
        {
            Thread.Sleep(timeout);
            throw new TimeoutException("Nothing came into the queue in " + timeout + ".");
        }

        public void DropQueueContent()
        {
        }
    }
}
