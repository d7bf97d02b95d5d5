/*
 * Returns a new KPI report task settings view on every CreateView call, so no view instance is
 * shared.
 */
using System.Windows;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.Kpi;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.Kpi
{
    public class DlpKpiReportTaskSettingsViewFactory : IViewFactory
    {
        public FrameworkElement CreateView()
        {
            return new DlpKpiReportTaskSettingsView();
        }
    }
}
