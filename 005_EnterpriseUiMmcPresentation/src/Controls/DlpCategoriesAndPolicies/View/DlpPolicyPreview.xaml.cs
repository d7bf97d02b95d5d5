namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DlpPolicyPreview.xaml.
    /// </summary>
    public partial class DlpPolicyPreview : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DlpPolicyPreview"/> class.
        /// </summary>
        public DlpPolicyPreview()
        {
            // Loads the markup from DlpPolicyPreview.xaml. Named elements exist only after this
            // call.
            this.InitializeComponent();
        }
    }
}
