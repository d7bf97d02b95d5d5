namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for QuoteFingerprintingCategoryPreviewView.xaml.
    /// </summary>
    public sealed partial class QuoteFingerprintingCategoryPreviewView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuoteFingerprintingCategoryPreviewView"/> class.
        /// </summary>
        public QuoteFingerprintingCategoryPreviewView()
        {
            // Loads the markup from QuoteFingerprintingCategoryPreviewView.xaml. Named elements
            // exist only after this call.
            this.InitializeComponent();
        }
    }
}
