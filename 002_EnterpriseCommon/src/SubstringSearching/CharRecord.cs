namespace Enterprise.Common.SubstringSearching
{
    /// <summary>
    /// A character of a normalized text. Declared for <see cref="ITextNormalizer"/>, which nothing in this copy
    /// implements.
    /// </summary>
    public struct CharRecord
    {
    }
}
