namespace Common.Configuration.SubsetsInformation.Traits
{
    using Enterprise.Configuration.SubsetTraits;

    /// <summary>
    /// This subset`s state in the cluster will be analysed by cluster awareness implementation.
    /// </summary>
    public sealed class ClusterStoredSubsetTrait : ISubsetTrait { }
}
