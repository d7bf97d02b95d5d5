using System;
using System.Collections.Generic;
using System.Threading;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// A queue of a bounded number of items: an item given while the queue is full is dropped; taking an item waits
    /// until there is one.
    /// </summary>
    public sealed class BlockingQueue<T> : IBlockingQueue<T>
    {
        private readonly Queue<T> _items = new Queue<T>();
        private readonly int _capacity;

        private BlockingQueue(int capacity)
        {
            _capacity = capacity;
        }

        /// <summary>
        /// A queue that holds one item at most, so that a burst of requests waiting to be handled is handled once.
        /// </summary>
        public static BlockingQueue<T> CreateMaximumOneElementQueue()
        {
            return new BlockingQueue<T>(1);
        }

        public void Enqueue(T item)
        {
            lock (_items)
            {
                if (_items.Count < _capacity)
                {
                    _items.Enqueue(item);
                    Monitor.PulseAll(_items);
                }
            }
        }

        /// <summary>
        /// Takes the first item, waiting until there is one.
        /// </summary>
        public T Dequeue()
        {
            lock (_items)
            {
                while (_items.Count == 0)
                {
                    Monitor.Wait(_items);
                }

                return _items.Dequeue();
            }
        }

        public T Dequeue(TimeSpan timeout)
        {
            DateTime deadline = DateTime.UtcNow + timeout;
            lock (_items)
            {
                while (_items.Count == 0)
                {
                    TimeSpan left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(_items, left) && _items.Count == 0)
                    {
                        throw new TimeoutException("Nothing came into the queue in " + timeout + ".");
                    }
                }

                return _items.Dequeue();
            }
        }

        public void DropQueueContent()
        {
            lock (_items)
            {
                _items.Clear();
            }
        }
    }
}
