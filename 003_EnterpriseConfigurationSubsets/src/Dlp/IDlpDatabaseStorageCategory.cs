/*
 * Extends user categories with a database version number for categories stored in a database.
 */
namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpDatabaseStorageCategory : IDlpUserCategory
    {
        int DatabaseVersion { get; set; }
    }
}
