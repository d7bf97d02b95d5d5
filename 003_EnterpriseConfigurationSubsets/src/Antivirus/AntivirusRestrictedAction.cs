namespace Enterprise.Configuration.Subsets.Antivirus
{
    /// <summary>
    /// What the anti-virus does with an object it may only skip or take away with its message.
    /// </summary>
    public enum AntivirusRestrictedAction
    {
        Skip,
        DeleteMessage
    }
}
