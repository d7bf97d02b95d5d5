namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DlpFingerprintCategorySettingsView.xaml.
    /// </summary>
    public sealed partial class DlpFingerprintCategorySettingsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DlpFingerprintCategorySettingsView"/> class.
        /// </summary>
        public DlpFingerprintCategorySettingsView()
        {
            // Builds the element tree declared in DlpFingerprintCategorySettingsView.xaml. Named
            // elements exist only after this call.
            this.InitializeComponent();
        }
    }
}
