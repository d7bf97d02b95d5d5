/*
 * Chooses between all categories and policies or a specific selection. All is value 0, the
 * default.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public enum CategoriesAndPoliciesFiltrationMode
    {
        All,
        Specific
    }
}
