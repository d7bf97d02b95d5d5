using System.Text.RegularExpressions;

namespace Enterprise.Common.Text
{
    /// <summary>
    /// Makes regular expressions from wildcard patterns, where '*' stands for any characters and '?' for one.
    /// </summary>
    public static class WildcardPatternFactory
    {
        /// <param name="wildcard">The pattern; its other characters match themselves.</param>
        /// <param name="matching">Whether case counts.</param>
        /// <param name="wholeString">Whether the pattern must match the whole string rather than a part of it.</param>
        /// <param name="compiled">Whether the expression is compiled to IL.</param>
        public static Regex Create(string wildcard, WildcardPatternMatching matching, bool wholeString, bool compiled)
        {
            string pattern = Regex.Escape(wildcard).Replace(@"\*", ".*").Replace(@"\?", ".");
            if (wholeString)
            {
                pattern = "^" + pattern + "$";
            }

            var options = RegexOptions.Singleline | RegexOptions.CultureInvariant;
            if (matching == WildcardPatternMatching.CaseInsensitive)
            {
                options |= RegexOptions.IgnoreCase;
            }

            if (compiled)
            {
                options |= RegexOptions.Compiled;
            }

            return new Regex(pattern, options);
        }
    }
}
