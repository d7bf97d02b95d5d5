namespace Enterprise.Configuration.Subsets.Updates
{
    /// <summary>
    /// How the last update of the antivirus databases ended.
    /// </summary>
    public enum LastUpdateState
    {
        Success,
        Failed,
        CanceledByUser
    }
}
