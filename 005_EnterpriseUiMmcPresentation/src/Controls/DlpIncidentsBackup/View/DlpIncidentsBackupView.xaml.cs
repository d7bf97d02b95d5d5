namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DlpIncidentsBackupView.xaml.
    /// </summary>
    public partial class DlpIncidentsBackupView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DlpIncidentsBackupView"/> class.
        /// </summary>
        public DlpIncidentsBackupView()
        {
            // Loads the wizard host's XAML; named elements exist only once this call has returned.
            this.InitializeComponent();
        }
    }
}
