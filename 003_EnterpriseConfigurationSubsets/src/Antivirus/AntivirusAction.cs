namespace Enterprise.Configuration.Subsets.Antivirus
{
    /// <summary>
    /// What the anti-virus does with an infected object.
    /// </summary>
    public enum AntivirusAction
    {
        Skip,
        DeleteObject,
        DeleteMessage
    }
}
