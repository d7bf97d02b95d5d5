namespace Common.Configuration.SubsetsInformation.Traits
{
    using Enterprise.Configuration.SubsetTraits;

    /// <summary>
    /// Subsets with this trait has to be saved in verbose log mode
    /// </summary>
    public sealed class SaveVerboseLoggingSubsetTrait : ISubsetTrait { }
}
