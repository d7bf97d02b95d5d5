namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DlpIncidentsBackupProgressView.xaml.
    /// </summary>
    public sealed partial class DlpIncidentsBackupProgressView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DlpIncidentsBackupProgressView"/> class.
        /// </summary>
        public DlpIncidentsBackupProgressView()
        {
            // Builds the progress page from its XAML; named elements in the markup are usable only
            // after this call.
            this.InitializeComponent();
        }
    }
}
