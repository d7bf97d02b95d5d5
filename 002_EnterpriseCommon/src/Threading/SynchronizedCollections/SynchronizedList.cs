using System.Collections;
using System.Linq;
using System.Collections.Generic;

namespace Enterprise.Common.Threading.SynchronizedCollections
{
    /// <summary>
    /// A list that several threads may change at once; it is enumerated over a copy taken under its lock.
    /// </summary>
    public sealed class SynchronizedList<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();

        public void Add(T item)
        {
            lock (_items)
            {
                _items.Add(item);
            }
        }

        /// <summary>
        /// Removes the first occurrence of the item; false when the list does not hold it.
        /// </summary>
        public bool Remove(T item)
        {
            lock (_items)
            {
                return _items.Remove(item);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (_items)
            {
                return _items.ToArray().AsEnumerable().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
