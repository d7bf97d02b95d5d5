/*
 * Filters report users by AD membership. AllUsers is set explicitly to 0, which also makes it the
 * default.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public enum AdUsersFiltrationMode
    {
        AllUsers = 0,
        SpecificUsers = 1
    }
}
