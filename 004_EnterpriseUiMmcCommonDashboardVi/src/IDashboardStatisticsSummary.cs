namespace Enterprise.Ui.Mmc.Common.Dashboard.ViewModel
{
    /// <summary>
    /// The figures of an element of a dashboard chart (a component, a day). No member of it is used yet.
    /// </summary>
    public interface IDashboardStatisticsSummary
    {
    }
}
