using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Configuration
{
    /// <summary>
    ///   Algorithms over identifiable items.
    /// </summary>
    public static class IdentifiableExtensions
    {
        /// <summary>
        ///   The items whose identifier none of <paramref name="others" /> has.
        /// </summary>
        public static IEnumerable<T> ExceptByIds<T, TOther>(this IEnumerable<T> items, IEnumerable<TOther> others)
            where T : IIdentifiable
            where TOther : IIdentifiable
        {
            var otherIds = new HashSet<string>(others.Select(other => other.Id));
            return items.Where(item => !otherIds.Contains(item.Id));
        }

        /// <summary>
        ///   Puts <paramref name="item" /> in the place of the item with its identifier.
        /// </summary>
        public static void ReplaceById<T>(this IList<T> items, T item)
            where T : IIdentifiable
        {
            for (int index = 0; index < items.Count; index++)
            {
                if (items[index].Id == item.Id)
                {
                    items[index] = item;
                    return;
                }
            }
        }

        /// <summary>
        ///   Removes the items with the identifier <paramref name="id" />.
        /// </summary>
        public static void RemoveById<T>(this IList<T> items, string id)
            where T : IIdentifiable
        {
            items.RemoveByIds(new[] { id });
        }

        /// <summary>
        ///   Removes the items whose identifier is one of <paramref name="ids" />.
        /// </summary>
        public static void RemoveByIds<T>(this IList<T> items, IEnumerable<string> ids)
            where T : IIdentifiable
        {
            var idsToRemove = new HashSet<string>(ids);
            foreach (T item in items.Where(item => idsToRemove.Contains(item.Id)).ToList())
            {
                items.Remove(item);
            }
        }
    }
}
