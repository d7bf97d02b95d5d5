namespace Common.Configuration.SubsetsInformation.Traits
{
    using Enterprise.Configuration.SubsetTraits;

    /// <summary>
    /// This subset will not be stored in Endpoint Sequrity Framework`s global database
    /// </summary>
    public sealed class SecurityOfficersSubsetTrait : ISubsetTrait { }
}
