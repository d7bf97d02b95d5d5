/*
 * Code-behind for a WPF user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.View
{
    public partial class DlpSystemStateView : UserControl
    {
        public DlpSystemStateView()
        {
            InitializeComponent();
        }
    }
}
