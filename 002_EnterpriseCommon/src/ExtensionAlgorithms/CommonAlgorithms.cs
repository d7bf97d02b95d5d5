using System;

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
    }
}
