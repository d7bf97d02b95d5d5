/*
 * Creates the per-category incidents view and loads its markup, which also binds the three named
 * elements.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.View
{
    public partial class DlpOpenIncidentsByCategoryStatisticsView
    {
        public DlpOpenIncidentsByCategoryStatisticsView()
        {
            InitializeComponent();
        }
    }
}
