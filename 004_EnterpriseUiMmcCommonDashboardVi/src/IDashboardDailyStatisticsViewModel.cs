/*
 * One day's dashboard statistics: an empty flag, a height value and a formatted date, plus the
 * summary members.
 */
namespace Enterprise.Ui.Mmc.Common.Dashboard.ViewModel
{
    public interface IDashboardDailyStatisticsViewModel :
        IDashboardStatisticsSummary
    {
        bool IsEmpty { get; }
        double SpaceToMaximumDailyTotalHeight { get; }
        string FormattedDate { get; }
    }
}
