using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.IncidentsBased
{
    /// <summary>
    /// The settings of a detailed incidents or users statistics report task (DlpIncidentsBasedReportTaskExtendedSettingsViewModel).
    /// </summary>
    public partial class DlpReportGenerationTaskSettingsView : UserControl
    {
        public DlpReportGenerationTaskSettingsView()
        {
            InitializeComponent();
        }
    }
}
