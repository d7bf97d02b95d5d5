namespace Enterprise.Common.SubstringSearching
{
    /// <summary>
    /// What a search for substrings found. Declared for <see cref="ISubstringSearcher"/>, which nothing in this
    /// copy implements.
    /// </summary>
    public sealed class SubstringSearchResult
    {
    }
}
