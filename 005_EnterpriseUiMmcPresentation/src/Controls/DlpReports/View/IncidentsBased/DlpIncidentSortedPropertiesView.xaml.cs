using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.IncidentsBased
{
    /// <summary>
    /// The incident properties a report is sorted by, in order (DlpIncidentSortedPropertiesViewModel).
    /// </summary>
    public partial class DlpIncidentSortedPropertiesView : UserControl
    {
        public DlpIncidentSortedPropertiesView()
        {
            InitializeComponent();
        }
    }
}
