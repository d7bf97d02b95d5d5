/*
 * Code-behind for a WPF user control whose constructor only loads its markup-defined content.
 */
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Reports.View
{
    public partial class ReadyReportButtonsPanel : UserControl
    {
        public ReadyReportButtonsPanel()
        {            
            InitializeComponent();
        }
    }
}
