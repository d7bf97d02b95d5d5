namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DlpIncidentsRestoreSummaryView.xaml.
    /// </summary>
    public partial class DlpIncidentsRestoreSummaryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DlpIncidentsRestoreSummaryView"/> class.
        /// </summary>
        public DlpIncidentsRestoreSummaryView()
        {
            // Builds the restore summary page from XAML; named elements are usable only after this
            // call returns.
            this.InitializeComponent();
        }
    }
}
