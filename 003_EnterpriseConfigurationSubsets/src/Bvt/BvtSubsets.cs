namespace Enterprise.Configuration.Subsets.Bvt
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface IBasesDistributionUpdateStatusSubset { }
    public interface ICrossAutoTestStateSubset { }
}
