/*
 * Groups per-category statistics for closed incidents into two lists, one per reporting window:
 * last week and last month.
 */
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    public interface IDlpClosedIncidentsByCategoriesStatisticsSubset
    {
        IList<IDlpClosedIncidentsForCategoriesStatistics> LastWeekIncidentsForCategories { get; set; }
        IList<IDlpClosedIncidentsForCategoriesStatistics> LastMonthIncidentsForCategories { get; set; } 
    }
}
