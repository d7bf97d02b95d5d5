/*
 * Builds a searcher prepared for one given set of substrings to find.
 */
namespace Enterprise.Common.SubstringSearching
{
    using System.Collections.Generic;

    public interface ISubstringSearcherFactory
    {
        ISubstringSearcher CreateSubstringSearcher(IEnumerable<Substring> substrings);
    }
}
