using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Common.Threading.SynchronizedCollections
{
    /// <summary>
    /// A dictionary that several threads may change at once; it is enumerated over a copy taken under its lock.
    /// </summary>
    public sealed class SynchronizedDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly Dictionary<TKey, TValue> _items = new Dictionary<TKey, TValue>();

        /// <summary>
        /// Reading throws <see cref="KeyNotFoundException"/> for a key the dictionary does not hold; writing adds or replaces.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                lock (_items)
                {
                    return _items[key];
                }
            }

            set
            {
                lock (_items)
                {
                    _items[key] = value;
                }
            }
        }

        /// <summary>
        /// The value under the key; when there is none, the value that <paramref name="createValue"/> makes, stored
        /// under the key first.
        /// </summary>
        public TValue GetOrCreateValue(TKey key, Func<TValue> createValue)
        {
            lock (_items)
            {
                TValue value;
                if (!_items.TryGetValue(key, out value))
                {
                    value = createValue();
                    _items.Add(key, value);
                }

                return value;
            }
        }

        /// <summary>
        /// Removes the pair when the dictionary holds its key with its value.
        /// </summary>
        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            lock (_items)
            {
                return ((ICollection<KeyValuePair<TKey, TValue>>)_items).Remove(item);
            }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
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
