using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View
{
    /// <summary>
    /// The DLP reports' pane: the scheduled report tasks, the on-demand reports and the ready reports.
    /// </summary>
    public partial class DlpReportsPane : UserControl
    {
        public DlpReportsPane()
        {
            InitializeComponent();
        }
    }
}
