/*
 * Looks up the display parameters of a statistics bar by enum value.
 */
namespace Enterprise.Ui.Mmc.Common.Dashboard.ViewModel
{
    public interface IDashboardStatisticsBarParametersDescriber<TEnum>
        where TEnum : struct
    {
        DashboardStatisticsBarParameters this[TEnum key] { get; }
    }
}
