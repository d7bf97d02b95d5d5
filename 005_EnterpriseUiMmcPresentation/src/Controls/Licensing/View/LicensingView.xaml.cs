using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Licensing.View
{
    /// <summary>
    /// A product's licence keys, each with its change and remove commands.
    /// </summary>
    public partial class LicensingView : UserControl
    {
        public LicensingView()
        {
            InitializeComponent();
        }
    }
}
