namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DlpCategoriesAndPoliciesView.xaml.
    /// </summary>
    public partial class DlpCategoriesAndPoliciesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DlpCategoriesAndPoliciesView"/> class.
        /// </summary>
        public DlpCategoriesAndPoliciesView()
        {
            // Loads the markup from DlpCategoriesAndPoliciesView.xaml. Code that touches named
            // elements must run after this call.
            this.InitializeComponent();
        }
    }
}
