using System;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// A queue that one thread fills and another waits on, e.g. the events of shown dialogs that a test
    /// harness takes.
    /// </summary>
    public interface IBlockingQueue<T>
    {
        void Enqueue(T item);

        /// <summary>
        /// Takes the first item, waiting for one at most <paramref name="timeout"/>; throws <see cref="TimeoutException"/>
        /// when none came.
        /// </summary>
        T Dequeue(TimeSpan timeout);

        /// <summary>
        /// Drops the items waiting, so that the next one taken is one put in after this call.
        /// </summary>
        void DropQueueContent();
    }
}
