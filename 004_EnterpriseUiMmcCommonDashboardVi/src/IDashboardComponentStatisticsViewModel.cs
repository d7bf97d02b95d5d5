/*
 * Describes one component's dashboard view: its name, further names, last week's daily statistics
 * and diagram levels, on top of the shared summary.
 */
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Common.Dashboard.ViewModel
{
    public interface IDashboardComponentStatisticsViewModel :
        IDashboardStatisticsSummary
    {
        string Name { get; }
        IEnumerable<string> AllNames { get; }
        IEnumerable<IDashboardDailyStatisticsViewModel> LastWeekStatistics { get; }
        DashboardDiagramLevelsViewModel DiagramLevels { get; }
    }
}
