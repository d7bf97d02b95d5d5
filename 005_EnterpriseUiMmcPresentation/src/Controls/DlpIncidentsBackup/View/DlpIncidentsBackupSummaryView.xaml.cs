namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DlpIncidentsBackupSummaryView.xaml.
    /// </summary>
    public sealed partial class DlpIncidentsBackupSummaryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DlpIncidentsBackupSummaryView"/> class.
        /// </summary>
        public DlpIncidentsBackupSummaryView()
        {
            // Builds the summary page from its XAML; named elements in the markup are usable only
            // after this call.
            this.InitializeComponent();
        }
    }
}
