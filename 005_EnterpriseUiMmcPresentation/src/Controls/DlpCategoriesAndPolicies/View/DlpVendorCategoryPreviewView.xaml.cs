namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DlpVendorCategoryPreviewView.xaml.
    /// </summary>
    public partial class DlpVendorCategoryPreviewView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DlpVendorCategoryPreviewView"/> class.
        /// </summary>
        public DlpVendorCategoryPreviewView()
        {
            // Loads the markup from DlpVendorCategoryPreviewView.xaml. Code that touches named
            // elements must run after this call.
            this.InitializeComponent();
        }
    }
}
