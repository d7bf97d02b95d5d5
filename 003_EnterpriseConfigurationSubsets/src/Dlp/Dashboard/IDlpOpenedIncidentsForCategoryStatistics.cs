/*
 * Gives one category's open-incident counts, split into new and in-progress incidents.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    public interface IDlpOpenedIncidentsForCategoryStatistics
    {
        IDlpCategory DlpCategory { get; set; }
        uint NewIncidentsCount { get; set; }
        uint InProgressIncidentsCount { get; set; }
    }
}
