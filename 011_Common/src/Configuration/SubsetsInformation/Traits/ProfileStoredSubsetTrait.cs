namespace Common.Configuration.SubsetsInformation.Traits
{
    using Enterprise.Configuration.SubsetTraits;

    /// <summary>
    /// Tagging a subset with this trait will use deployment profiles to override default admin settings.
    /// </summary>
    public sealed class ProfileStoredSubsetTrait : ISubsetTrait { }
}
