namespace Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Enterprise.Common.ExtensionAlgorithms;
    using Enterprise.Common.Text;

    /// <summary>
    /// Class for check strings match to list wildcards (`?` and `*`). Support cache of compiled rules.
    /// </summary>
    public sealed class WildcardSequenceMatcher
    {
        /// <summary>
        /// The cache is static and shared by all instances, so each distinct lowercase pattern
        /// compiles into a regex once per process.
        /// </summary>
        private static readonly ConcurrentMemoizer<string, Regex> RegexCache = new ConcurrentMemoizer<string, Regex>();

        private readonly Regex[] _regexWildcards;

        private readonly HashSet<string> _exactMatchingStrings;
        
        /// <summary>
        /// Initializes a new WildcardSequenceMatcher with empty wildcards sequence.
        /// </summary>
        public WildcardSequenceMatcher()
            : this(Enumerable.Empty<string>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the WildcardSequenceMatcher with specified wildcards sequence.
        /// </summary>
        /// <param name="wildcards">Wildcards to initi.</param>
        public WildcardSequenceMatcher(IEnumerable<string> wildcards)
        {
            // Patterns are lowercased and duplicates removed. A null item throws here.
            var extractedWildcards = wildcards
                .Select(item => item.ToLowerInvariant())
                .Distinct()
                .ToArray();

            // Patterns without '*' or '?' go to a hash set for exact O(1) lookup instead of a
            // regex.
            _exactMatchingStrings = new HashSet<string>(
                extractedWildcards.Where(wildcard => !ContainsSpecialSymbols(wildcard)));
            
            // Only patterns with wildcards become regexes. This keeps the per-string regex scan
            // limited to them.
            _regexWildcards = extractedWildcards
                .Except(_exactMatchingStrings)
                .Select(CreateRegex)
                .ToArray();
        }

        #region public methods

        /// <summary>
        /// Returns true in case all strings are matches to any wildcards.
        /// </summary>
        public bool AllMatched(string[] strings)
        {
            // An empty array returns false, unlike All, which alone would return true.
            return strings.Any() && strings.All(IsMatched);
        }

        /// <summary>
        /// Collection the streams are matches to any wildcards.
        /// </summary>
        public bool AnyMatched(IEnumerable<string> strings)
        {
            return strings.Any(IsMatched);
        }

        /// <summary>
        /// Returns true in case string is matches to any wildcard.
        /// </summary>
        public bool IsMatched(string @string)
        {
            // Input is lowercased to match the lowercased patterns. A null string throws.
            string lowerCase = @string.ToLowerInvariant();
            return _exactMatchingStrings.Contains(lowerCase) || _regexWildcards.Any(wildcard => wildcard.IsMatch(lowerCase));
        }

        /// <summary>
        /// Returns true when wildcard sequence contains any strings.
        /// </summary>
        public bool Any()
        {
            return _exactMatchingStrings.Any() || _regexWildcards.Any();
        }

        /// <summary>
        /// Returns an collection streams that maches by exactly string comparision.
        /// </summary>
        public IEnumerable<string> GetExactStrings()
        {
            return _exactMatchingStrings;
        }
        #endregion


        private static Regex CreateRegex(string regex)
        {
            return RegexCache.GetValue(regex, () => WildcardPatternFactory.Create(regex, WildcardPatternMatching.CaseInsensitive, true, false));
        }

        private static bool ContainsSpecialSymbols(string wildcard)
        {
            // '*' and '?' are the only wildcard characters. Any other character is matched
            // literally.
            return wildcard.IndexOfAny(new[] { '*', '?' }) >= 0;
        }
    }
}
