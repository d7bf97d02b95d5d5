namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DlpPoliciesTree.xaml.
    /// </summary>
    public sealed partial class DlpPoliciesTree : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DlpPoliciesTree" /> class.
        /// </summary>
        public DlpPoliciesTree()
        {
            // Loads the markup from DlpPoliciesTree.xaml. Named elements exist only after this
            // call.
            this.InitializeComponent();
        }
    }
}
