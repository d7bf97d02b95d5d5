/*
 * Code-behind for a WPF user control; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Reports.View
{
    public partial class ReadyReportsGrid : UserControl
    {
        public ReadyReportsGrid()
        {            
            InitializeComponent();
        }
    }
}
