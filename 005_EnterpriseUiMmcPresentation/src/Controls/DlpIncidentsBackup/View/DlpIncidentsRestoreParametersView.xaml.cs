namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DlpIncidentsRestoreParametersView.xaml.
    /// </summary>
    public partial class DlpIncidentsRestoreParametersView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DlpIncidentsRestoreParametersView"/> class.
        /// </summary>
        public DlpIncidentsRestoreParametersView()
        {
            // Builds the restore settings page from XAML; named elements are usable only after
            // this call returns.
            this.InitializeComponent();
        }
    }
}
