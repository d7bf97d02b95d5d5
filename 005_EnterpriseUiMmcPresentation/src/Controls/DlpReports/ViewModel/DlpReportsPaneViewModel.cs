using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel
{
    /// <summary>
    /// Represents the contents of the reports management pane.
    /// </summary>
    public class DlpReportsPaneViewModel : ViewModelBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DlpReportsPaneViewModel(DlpReportGenerationTaskListViewModel tasksViewModel, 
            DlpReportsListViewModel readyReportsViewModel)
        {
            // Both child view models are required; the pane exposes them to the view as two
            // separate lists.
            ValidationUtilities.CheckForNull(_ => tasksViewModel, _ => readyReportsViewModel);
            // These are set once here and cannot be replaced from outside, because the setters are
            // private.
            TasksViewModel = tasksViewModel;
            ReportsViewModel = readyReportsViewModel;
        }

        /// <summary>
        /// Gets the statistics reports management pane view model.
        /// </summary>
        public DlpReportGenerationTaskListViewModel TasksViewModel { get; private set; }

        /// <summary>
        /// Gets the statistics ready reports management pane view model.
        /// </summary>
        public DlpReportsListViewModel ReportsViewModel { get; private set; }
    }
}
