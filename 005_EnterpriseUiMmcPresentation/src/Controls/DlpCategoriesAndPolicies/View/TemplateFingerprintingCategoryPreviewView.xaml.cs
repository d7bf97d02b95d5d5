namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TemplateFingerprintingCategoryPreviewView.xaml.
    /// </summary>
    public sealed partial class TemplateFingerprintingCategoryPreviewView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TemplateFingerprintingCategoryPreviewView"/> class.
        /// </summary>
        public TemplateFingerprintingCategoryPreviewView()
        {
            // Loads the markup from TemplateFingerprintingCategoryPreviewView.xaml. Named elements
            // exist only after this call.
            this.InitializeComponent();
        }
    }
}
