using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.PoliciesStatistics
{
    /// <summary>
    /// The settings of a policies statistics report task (DlpIncidentsBasedReportTaskSettingsViewModel).
    /// </summary>
    public partial class DlpPoliciesStatisticsReportGenerationTaskSettingsView : UserControl
    {
        public DlpPoliciesStatisticsReportGenerationTaskSettingsView()
        {
            InitializeComponent();
        }
    }
}
