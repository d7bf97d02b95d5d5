using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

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
        /// The items, read once, as a collection that cannot be changed.
        /// </summary>
        public static ReadOnlyCollection<T> ToReadOnlyCollection<T>(this IEnumerable<T> items)
        {
            return items.ToList().AsReadOnly();
        }

        /// <summary>
        /// Joins the items' texts with the separator between them.
        /// </summary>
        public static string JoinToString<T>(this IEnumerable<T> items, string separator)
        {
            return string.Join(separator, items);
        }

        public static string JoinToString<T>(this IEnumerable<T> items, char separator)
        {
            return items.JoinToString(separator.ToString());
        }

        /// <summary>
        /// Joins the texts that <paramref name="toString"/> gives for the items, with the separator between them.
        /// </summary>
        public static string JoinToString<T>(this IEnumerable<T> items, string separator, Func<T, string> toString)
        {
            return string.Join(separator, items.Select(toString));
        }

        /// <summary>
        /// The items, seen as items of a type they derive from.
        /// </summary>
        public static IEnumerable<TTarget> StaticCast<TSource, TTarget>(this IEnumerable<TSource> items)
            where TSource : TTarget
        {
            return items.Select(item => (TTarget)item);
        }

        /// <summary>
        /// What <paramref name="select"/> makes of the first item that <paramref name="predicate"/> accepts, or what
        /// <paramref name="getDefault"/> gives when none is accepted.
        /// </summary>
        public static TResult SelectDefaultableFirstElement<T, TResult>(this IEnumerable<T> items, Func<T, bool> predicate, Func<T, TResult> select, Func<TResult> getDefault)
        {
            foreach (T item in items)
            {
                if (predicate(item))
                {
                    return select(item);
                }
            }
            return getDefault();
        }

        /// <summary>
        /// What <paramref name="select"/> makes of the one item that <paramref name="predicate"/> accepts, or what
        /// <paramref name="getDefault"/> gives when none is accepted; throws <see cref="InvalidOperationException"/>
        /// when several are.
        /// </summary>
        public static TResult SelectDefaultableSingleElement<T, TResult>(this IEnumerable<T> items, Func<T, bool> predicate, Func<T, TResult> select, Func<TResult> getDefault)
        {
            T[] acceptedItems = items.Where(predicate).Take(2).ToArray();
            Guard.CheckTrue(acceptedItems.Length < 2, () => new InvalidOperationException("More than one item matches."));

            return acceptedItems.Length == 1 ? select(acceptedItems[0]) : getDefault();
        }

        /// <summary>
        /// Replaces what the collection holds with the items, in their order.
        /// </summary>
        public static void ReplaceContentWithRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            T[] newItems = items.ToArray();
            collection.Clear();
            foreach (T item in newItems)
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Adds the items to the collection, in their order.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Removes the items from the collection.
        /// </summary>
        public static void RemoveRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Remove(item);
            }
        }

        /// <summary>
        /// A sequence of the one item.
        /// </summary>
        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }

        /// <summary>
        /// The items followed by <paramref name="others"/> when <paramref name="condition"/> holds, else the items alone.
        /// </summary>
        public static IEnumerable<T> ConcatIf<T>(this IEnumerable<T> items, bool condition, IEnumerable<T> others)
        {
            return condition ? items.Concat(others) : items;
        }

        /// <summary>
        /// Whether the sequence has no items.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> items)
        {
            return !items.Any();
        }

        /// <summary>
        /// The items taken in pairs, the first with the second, the third with the fourth and so on, each pair made
        /// into one result; a last item without a pair is left.
        /// </summary>
        public static IEnumerable<TResult> Unzip<T, TResult>(this IEnumerable<T> items, Func<T, T, TResult> selector)
        {
            using (var enumerator = items.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var first = enumerator.Current;
                    if (!enumerator.MoveNext())
                    {
                        yield break;
                    }

                    yield return selector(first, enumerator.Current);
                }
            }
        }
    }
}
