using System;
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Common.ExtensionAlgorithms
{
    /// <summary>
    /// Common algorithms over values.
    /// </summary>
    public static class CommonAlgorithms
    {
        /// <summary>
        /// Compares two strings ordinally, ignoring case; two nulls are equal.
        /// </summary>
        public static bool EqualsIgnoreCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Whether the strings hold the value, compared as the comparison says.
        /// </summary>
        public static bool Contains(this IEnumerable<string> values, string value, StringComparison comparison)
        {
            return values.Any(item => string.Equals(item, value, comparison));
        }
    }
}
