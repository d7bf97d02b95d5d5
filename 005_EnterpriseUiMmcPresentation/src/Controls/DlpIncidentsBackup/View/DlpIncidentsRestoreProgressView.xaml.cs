namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DlpIncidentsRestoreProgressView.xaml.
    /// </summary>
    public partial class DlpIncidentsRestoreProgressView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DlpIncidentsRestoreProgressView"/> class.
        /// </summary>
        public DlpIncidentsRestoreProgressView()
        {
            // Builds the restore progress page from XAML; named elements are usable only after
            // this call returns.
            this.InitializeComponent();
        }
    }
}
