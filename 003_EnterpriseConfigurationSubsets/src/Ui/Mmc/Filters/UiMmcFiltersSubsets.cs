namespace Enterprise.Configuration.Subsets.Ui.Mmc.Filters
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface IUserFiltersListSubset { }
    public interface IUserFiltersListsForAllServersSubset { }
    public interface IDlpFilterItemSettings : IFilterItemSettings
    {
    }
}
