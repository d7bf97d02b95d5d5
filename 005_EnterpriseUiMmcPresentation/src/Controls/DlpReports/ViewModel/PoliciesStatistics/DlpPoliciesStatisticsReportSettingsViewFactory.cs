using System.Windows;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.PoliciesStatistics;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.PoliciesStatistics
{
    /// <summary>
    /// Concrete implementation of <see cref="IViewFactory"/> that creates view for DLP policies statistics report settings.
    /// </summary>
    public sealed class DlpPoliciesStatisticsReportSettingsViewFactory : IViewFactory
    {
        /// <summary>
        /// Create view for DLP policies statistics report settings.
        /// </summary>
        /// <returns>View for DLP policies statistics report settings</returns>
        public FrameworkElement CreateView()
        {
            // Each call builds a new view instance, so no view is shared between dialogs.
            return new DlpPoliciesStatisticsReportView();
        }
    }
}
