namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface IDlpCategoriesIncludedInClosedIncidentsChartSubset : IDlpCategoriesIncludedInIncidentsChart { }
    public interface IDlpCategoriesIncludedInOpenIncidentsChartSubset : IDlpCategoriesIncludedInIncidentsChart { }
}
