/*
 * Empty sealed marker trait with no state, recognised only by its type.
 */
namespace Common.Configuration.SubsetsInformation.Traits
{
    using Enterprise.Configuration.SubsetTraits;

    public sealed class SqlStoredDlpSubsetTrait : ISubsetTrait { }
}
