using System.Windows.Controls;
using Enterprise.Ui.Mmc.Presentation.Controls.Updater.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Updater.View
{
    /// <summary>
    /// Represents <see cref="ConnectionTimeoutControl" />.
    /// </summary>
    public sealed partial class ConnectionTimeoutControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionTimeoutControl" /> class.
        /// </summary>
        public ConnectionTimeoutControl()
        {
            // Layout and bindings come from the markup loaded here; this class adds no logic of
            // its own.
            InitializeComponent();
        }
    }
}
