using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.IncidentsBased
{
    /// <summary>
    /// The incident statuses a report takes (DlpIncidentStatusViewModel).
    /// </summary>
    public partial class DlpIncidentStatusView : UserControl
    {
        public DlpIncidentStatusView()
        {
            InitializeComponent();
        }
    }
}
