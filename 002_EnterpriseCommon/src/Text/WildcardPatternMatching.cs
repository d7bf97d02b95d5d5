namespace Enterprise.Common.Text
{
    /// <summary>
    /// Whether a wildcard pattern tells upper and lower case apart.
    /// </summary>
    public enum WildcardPatternMatching
    {
        CaseSensitive,
        CaseInsensitive
    }
}
