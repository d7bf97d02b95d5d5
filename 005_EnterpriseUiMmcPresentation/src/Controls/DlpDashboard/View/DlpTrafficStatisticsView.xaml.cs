/*
 * Creates the traffic statistics view from its markup layout.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.View
{
    public partial class DlpTrafficStatisticsView
    {
        public DlpTrafficStatisticsView()
        {
            InitializeComponent();
        }
    }
}
