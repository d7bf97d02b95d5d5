/*
 * Audit name trait built from a subset name and passed to its base; TraitsHelper collects subsets
 * that carry it and are not obsolete.
 */
namespace Common.Configuration.SubsetsInformation.Traits
{
    using Enterprise.Configuration.SubsetTraits;

    public sealed class WatchableForAuditSubsetTrait : SubsetAuditNameTrait
    {
        public WatchableForAuditSubsetTrait(string subsetName) : base(subsetName) { }
    }
}
