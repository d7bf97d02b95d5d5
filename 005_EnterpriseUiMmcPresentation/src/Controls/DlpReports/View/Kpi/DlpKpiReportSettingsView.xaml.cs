using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.Kpi
{
    /// <summary>
    /// The settings of a KPI report (DlpKpiReportSettingsViewModel).
    /// </summary>
    public partial class DlpKpiReportSettingsView : UserControl
    {
        public DlpKpiReportSettingsView()
        {
            InitializeComponent();
        }
    }
}
