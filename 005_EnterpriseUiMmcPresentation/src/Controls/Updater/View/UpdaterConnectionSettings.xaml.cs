using Enterprise.Ui.Mmc.Presentation.Controls.Updater.ViewModel;
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Updater.View
{
    /// <summary>
    /// Represents <see cref="UpdaterConnectionSettings" />.
    /// </summary>
    public sealed partial class UpdaterConnectionSettings : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdaterConnectionSettings" /> class.
        /// </summary>
        public UpdaterConnectionSettings()
        {
            // Layout and bindings come from the markup loaded here; this class adds no logic of
            // its own.
            InitializeComponent();
        }
    }
}
