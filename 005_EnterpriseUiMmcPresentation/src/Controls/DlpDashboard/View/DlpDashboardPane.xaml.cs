/*
 * Creates the dashboard pane, whose layout comes entirely from its markup.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.View
{
    public sealed partial class DlpDashboardPane
    {
        public DlpDashboardPane()
        {
            InitializeComponent();
        }
    }
}
