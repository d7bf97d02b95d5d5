using System;
using System.Collections.Concurrent;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Keeps the value computed for each key, so it is computed once per key; two threads asking at once for a new
    /// key may both compute it, and the first value stored is kept.
    /// </summary>
    public sealed class ConcurrentMemoizer<TKey, TValue>
    {
        private readonly ConcurrentDictionary<TKey, TValue> _values = new ConcurrentDictionary<TKey, TValue>();

        public TValue GetValue(TKey key, Func<TValue> computeValue)
        {
            return _values.GetOrAdd(key, _ => computeValue());
        }

        public TValue GetValue(TKey key, Func<TKey, TValue> computeValue)
        {
            return _values.GetOrAdd(key, computeValue);
        }
    }
}
