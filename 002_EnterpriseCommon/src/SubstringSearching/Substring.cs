namespace Enterprise.Common.SubstringSearching
{
    /// <summary>
    /// A substring to search for. Declared for <see cref="ISubstringSearcherFactory"/>, which nothing in this
    /// copy implements.
    /// </summary>
    public sealed class Substring
    {
    }
}
