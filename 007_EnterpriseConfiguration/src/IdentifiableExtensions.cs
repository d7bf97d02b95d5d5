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
    }
}
