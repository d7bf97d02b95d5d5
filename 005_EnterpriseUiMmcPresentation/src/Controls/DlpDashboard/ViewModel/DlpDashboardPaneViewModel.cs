/*
 * Groups the four child view models shown on the DLP dashboard pane and exposes them as properties
 * for binding. All four come in through the constructor, and because the setters are private and
 * only the constructor assigns them, they are never replaced afterward.
 */
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using PostSharp.Patterns.Contracts;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
    public sealed class DlpDashboardPaneViewModel : ViewModelBase
    {
        /// <summary>
        /// Only the two opened-incidents arguments carry the NotNull contract; the system state and
        /// statistics arguments are stored unchecked.
        /// </summary>
        public DlpDashboardPaneViewModel(DlpSystemStateViewModel dlpSystemStateViewModel,
                                         [NotNull]OpenedIncidentsStatisticsViewModel openedIncidentsStatistics,
                                         [NotNull]OpenedIncidentsByCategoryStatisticsViewModel openedIncidentsByCategoryStatistics, 
                                         DlpStatisticsViewModel dlpStatistics)
        {
            DlpSystemStateViewModel = dlpSystemStateViewModel;
            OpenedIncidentsStatistics = openedIncidentsStatistics;
            OpenedIncidentsByCategoryStatistics = openedIncidentsByCategoryStatistics;
            DlpStatistics = dlpStatistics;
        }

        public DlpSystemStateViewModel DlpSystemStateViewModel { get; private set; }

        public OpenedIncidentsStatisticsViewModel OpenedIncidentsStatistics { get; private set; }
        
        public OpenedIncidentsByCategoryStatisticsViewModel OpenedIncidentsByCategoryStatistics { get; private set; }

        public DlpStatisticsViewModel DlpStatistics { get; private set; }
    }
}
