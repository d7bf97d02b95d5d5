using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.PoliciesStatistics
{
    /// <summary>
    /// The settings of a policies statistics report (DlpIncidentsBasedReportSettingsViewModel).
    /// </summary>
    public partial class DlpPoliciesStatisticsReportView : UserControl
    {
        public DlpPoliciesStatisticsReportView()
        {
            InitializeComponent();
        }
    }
}
