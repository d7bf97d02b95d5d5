using System.Collections.Generic;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// A queue that keeps at most a given number of items: putting one in beyond that drops the oldest.
    /// It is not thread-safe; its users lock around it.
    /// </summary>
    public sealed class LimitedQueue<T>
    {
        private readonly Queue<T> _items = new Queue<T>();
        private readonly int _capacity;

        public LimitedQueue(int capacity)
        {
            _capacity = capacity;
        }

        public void Enqueue(T item)
        {
            _items.Enqueue(item);
            while (_items.Count > _capacity)
            {
                _items.Dequeue();
            }
        }

        /// <summary>
        /// The items from the oldest to the newest.
        /// </summary>
        public T[] ToArray()
        {
            return _items.ToArray();
        }
    }
}
