/*
 * An item list of subcategorized updateable categories, stamped with a version number.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Updates
{
    public interface IDlpGlobalUpdateableCategoryListSubset2 : IItemsSubset<IDlpSubcategorizedUpdateableCategory>
    {
        int Version { get; set; }
    }
}
