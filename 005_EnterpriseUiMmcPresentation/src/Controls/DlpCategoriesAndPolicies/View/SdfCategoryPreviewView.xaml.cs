namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SdfCategoryPreviewView.xaml.
    /// </summary>
    public sealed partial class SdfCategoryPreviewView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SdfCategoryPreviewView"/> class.
        /// </summary>
        public SdfCategoryPreviewView()
        {
            // Loads the markup from SdfCategoryPreviewView.xaml. Code that touches named elements
            // must run after this call.
            this.InitializeComponent();
        }
    }
}
