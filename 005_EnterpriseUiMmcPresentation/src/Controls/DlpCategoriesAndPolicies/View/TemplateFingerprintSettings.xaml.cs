namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TemplateFingerprintSettings.xaml.
    /// </summary>
    public partial class TemplateFingerprintSettings : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TemplateFingerprintSettings"/> class.
        /// </summary>
        public TemplateFingerprintSettings()
        {
            // Loads the markup from TemplateFingerprintSettings.xaml. Code that touches named
            // elements must run after this call.
            this.InitializeComponent();
        }
    }
}
