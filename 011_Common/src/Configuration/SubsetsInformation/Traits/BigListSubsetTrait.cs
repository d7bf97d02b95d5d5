/*
 * Empty marker trait; any subset carrying it is never shared by TraitsHelper.
 */
namespace Common.Configuration.SubsetsInformation.Traits
{
    using Enterprise.Configuration.SubsetTraits;

    public class BigListSubsetTrait : ISubsetTrait
    { 
    }
}
