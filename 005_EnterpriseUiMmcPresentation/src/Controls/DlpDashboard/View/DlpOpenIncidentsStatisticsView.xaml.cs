/*
 * Creates the open-incidents statistics view and loads its markup layout.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.View
{
    public partial class DlpOpenIncidentsStatisticsView
    {
        public DlpOpenIncidentsStatisticsView()
        {
            InitializeComponent();
        }
    }
}
