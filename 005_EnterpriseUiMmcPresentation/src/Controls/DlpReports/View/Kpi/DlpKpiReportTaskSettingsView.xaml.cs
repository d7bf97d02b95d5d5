using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.Kpi
{
    /// <summary>
    /// The settings of a KPI report task (DlpKpiReportTaskSettingsViewModel).
    /// </summary>
    public partial class DlpKpiReportTaskSettingsView : UserControl
    {
        public DlpKpiReportTaskSettingsView()
        {
            InitializeComponent();
        }
    }
}
