/*
 * Wraps the list of per-category statistics for open incidents shown on the dashboard.
 */
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    public interface IDlpOpenedIncidentsByCategoriesStatisticsSubset
    {
        IList<IDlpOpenedIncidentsForCategoryStatistics> IncidentsForCategoryList { get; set; }
    }
}
