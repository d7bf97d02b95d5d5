namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for QuoteFingerprintSettings.xaml.
    /// </summary>
    public sealed partial class QuoteFingerprintSettings : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuoteFingerprintSettings"/> class.
        /// </summary>
        public QuoteFingerprintSettings()
        {
            // Loads the markup for QuoteFingerprintSettings. Code that touches named elements must
            // run after this call.
            this.InitializeComponent();
        }
    }
}
