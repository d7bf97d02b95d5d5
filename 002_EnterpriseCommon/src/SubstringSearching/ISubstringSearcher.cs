/*
 * Searches text from a reader for substrings, taking a countdown timer.
 */
namespace Enterprise.Common.SubstringSearching
{
    using System.IO;

    public interface ISubstringSearcher
    {
        SubstringSearchResult SearchSubstrings(TextReader text, CountdownTimer countdownTimer);
    }
}
