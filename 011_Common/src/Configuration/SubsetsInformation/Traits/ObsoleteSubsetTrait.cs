/*
 * Empty marker trait that TraitsHelper uses to drop subsets from its area, shared and audit
 * queries.
 */
namespace Common.Configuration.SubsetsInformation.Traits
{
    using Enterprise.Configuration.SubsetTraits;

    public sealed class ObsoleteSubsetTrait : ISubsetTrait { }
}
