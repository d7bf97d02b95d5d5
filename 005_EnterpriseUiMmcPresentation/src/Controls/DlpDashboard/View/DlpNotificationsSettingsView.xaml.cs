/*
 * Code-behind for a WPF user control that only initializes its XAML-defined content.
 */
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.View
{
    public partial class DlpNotificationsSettingsView : UserControl
    {
        public DlpNotificationsSettingsView()
        {
            InitializeComponent();
        }
    }
}
