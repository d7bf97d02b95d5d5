using System;
using System.Collections.Generic;

namespace Enterprise.Common.Collections
{
    /// <summary>
    /// Algorithms over sequences.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs the action on each item, in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// Runs the action on each item, in order, with the item's position counted from 0.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T, int> action)
        {
            int position = 0;
            foreach (T item in items)
            {
                action(item, position++);
            }
        }

        /// <summary>
        /// Joins the items' texts with the separator between them.
        /// </summary>
        public static string JoinToString<T>(this IEnumerable<T> items, string separator)
        {
            return string.Join(separator, items);
        }
    }
}
