/*
 * Extends database-stored categories with the file name of a local database.
 */
namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpLocalDatabaseStorageCategory : IDlpDatabaseStorageCategory
    {
        string DatabaseFileName { get; set; }
    }
}
