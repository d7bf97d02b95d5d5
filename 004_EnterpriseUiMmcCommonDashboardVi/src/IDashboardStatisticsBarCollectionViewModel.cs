/*
 * Exposes the bars of a statistics chart and their total as text.
 */
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Common.Dashboard.ViewModel
{
    public interface IDashboardStatisticsBarCollectionViewModel
    {
        IEnumerable<DashboardStatisticsBarViewModel> Items { get; }
        string Total { get; }
    }
}
