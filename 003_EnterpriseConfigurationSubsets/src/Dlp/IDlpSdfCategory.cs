/*
 * Extends database-stored categories with row and column detection thresholds for SDF matching.
 */
namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpSdfCategory : IDlpDatabaseStorageCategory
    {
        int RowsDetectThreshold { get; set; }
        int ColumnsDetectThreshold { get; set; }
    }
}
