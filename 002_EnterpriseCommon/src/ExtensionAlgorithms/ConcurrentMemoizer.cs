using System;
using System.Collections.Concurrent;

namespace Enterprise.Common.ExtensionAlgorithms
{
    /// <summary>
    /// Remembers the value computed for each key; safe to use from several threads at once.
    /// </summary>
    public sealed class ConcurrentMemoizer<TKey, TValue>
    {
        private readonly ConcurrentDictionary<TKey, Lazy<TValue>> _values = new ConcurrentDictionary<TKey, Lazy<TValue>>();

        /// <summary>
        /// Gives the value remembered for <paramref name="key"/>, computing it by <paramref name="getValue"/> once,
        /// on the first request of that key.
        /// </summary>
        public TValue GetValue(TKey key, Func<TValue> getValue)
        {
            return _values.GetOrAdd(key, _ => new Lazy<TValue>(getValue)).Value;
        }

        /// <summary>
        /// Gives the value remembered for <paramref name="key"/>, computing it from the key by <paramref name="getValue"/>
        /// once, on the first request of that key.
        /// </summary>
        public TValue GetValue(TKey key, Func<TKey, TValue> getValue)
        {
            return _values.GetOrAdd(key, _ => new Lazy<TValue>(() => getValue(key))).Value;
        }
    }
}
