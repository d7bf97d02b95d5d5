namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DlpIncidentsBackupParametersView.xaml
    /// </summary>
    public sealed partial class DlpIncidentsBackupParametersView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DlpIncidentsBackupParametersView"/> class.
        /// </summary>
        public DlpIncidentsBackupParametersView()
        {
            // Loads this control's XAML and creates its elements, so named elements exist only
            // after this call.
            this.InitializeComponent();
        }
    }
}
