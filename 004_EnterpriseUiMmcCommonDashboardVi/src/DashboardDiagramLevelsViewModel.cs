namespace Enterprise.Ui.Mmc.Common.Dashboard.ViewModel
{
    /// <summary>
    /// The scale levels drawn across a dashboard diagram. No member of it is used yet.
    /// </summary>
    public sealed class DashboardDiagramLevelsViewModel
    {
    }
}
