using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.IncidentsBased
{
    /// <summary>
    /// The settings of a detailed incidents or users statistics report (DlpIncidentsBasedReportExtendedSettingsViewModel).
    /// </summary>
    public partial class DlpReportSettingsView : UserControl
    {
        public DlpReportSettingsView()
        {
            InitializeComponent();
        }
    }
}
