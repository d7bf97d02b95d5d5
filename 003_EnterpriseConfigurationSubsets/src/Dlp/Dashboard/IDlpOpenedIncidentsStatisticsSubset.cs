/*
 * Summarizes open incidents: the violator count, new and in-progress counts, the high-priority
 * share as an unsigned integer, and a list of top violators.
 */
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    public interface IDlpOpenedIncidentsStatisticsSubset
    {
        uint ViolatorsCount { get; set; }
        uint NewIncidentsCount { get; set; }
        uint InProgressIncidentsCount { get; set; }
        uint HighPriorityIncidentsPercentage { get; set; }
        IList<IUserIncidentsCountStatistics> TopViolators { get; set; }
    }
}
