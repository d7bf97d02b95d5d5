/*
 * Empty marker trait that TraitsHelper counts as making a subset shared.
 */
namespace Common.Configuration.SubsetsInformation.Traits
{
    using Enterprise.Configuration.SubsetTraits;

    public sealed class ExternalSubsetTrait : ISubsetTrait { }
}
