namespace Enterprise.Configuration.Subsets.Dlp
{
    /// <summary>
    /// A subset holding the DLP policies.
    /// </summary>
    public interface IDlpPolicySubset<TPolicy> : IItemsSubset<TPolicy>
        where TPolicy : IDlpPolicy
    {
    }
}
