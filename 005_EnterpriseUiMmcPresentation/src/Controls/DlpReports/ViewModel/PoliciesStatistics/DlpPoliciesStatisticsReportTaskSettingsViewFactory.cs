using System.Windows;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.PoliciesStatistics;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.PoliciesStatistics
{
    /// <summary>
    /// Concrete implementation of <see cref="IViewFactory"/> that creates view for DLP policies statistics report task settings.
    /// </summary>
    public sealed class DlpPoliciesStatisticsReportTaskSettingsViewFactory: IViewFactory
    {
        /// <summary>
        /// Create view for DLP policies statistics report task settings.
        /// </summary>
        /// <returns>View for DLP policies statistics report task settings</returns>
        public FrameworkElement CreateView()
        {
            // Each call builds a new view instance for the task settings dialog, so no view is
            // shared between dialogs.
            return new DlpPoliciesStatisticsReportGenerationTaskSettingsView();
        }
    }
}
