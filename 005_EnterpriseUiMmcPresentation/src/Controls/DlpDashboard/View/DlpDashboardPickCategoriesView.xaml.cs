/*
 * Code-behind for a WPF user control; construction just loads the XAML markup.
 */
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.View
{
    public partial class DlpDashboardPickCategoriesView : UserControl
    {
        public DlpDashboardPickCategoriesView()
        {
            InitializeComponent();
        }
    }
}
