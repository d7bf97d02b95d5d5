using System;
using System.Linq;

namespace Enterprise.Common
{
    /// <summary>
    /// Checks and comparisons of strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// The text without leading and trailing white space and with each run of white space inside made one
        /// space: "  a \t b " gives "a b".
        /// </summary>
        public static string NormalizeWhiteSpaces(this string value)
        {
            return string.Join(" ", value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// True when the string holds the other one, compared as the comparison says.
        /// </summary>
        public static bool Contains(this string value, string other, StringComparison comparison)
        {
            return value.IndexOf(other, comparison) >= 0;
        }

        public static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// True when the string holds something other than white space.
        /// </summary>
        public static bool IsNotBlank(this string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// The first lines of the string, at most the given count; when lines were cut off, "..." stands on a line of
        /// its own after them. Null stays null.
        /// </summary>
        public static string TruncateByLinesAndAddDots(this string value, int maxLinesCount)
        {
            if (value == null)
            {
                return null;
            }

            string[] lines = value.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            if (lines.Length <= maxLinesCount)
            {
                return value;
            }

            return string.Join(Environment.NewLine, lines.Take(maxLinesCount).Concat(new[] { "..." }));
        }
    }
}
