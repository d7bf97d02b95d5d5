namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    /// <summary>
    /// The pane of the DLP categories and policies: the category tree, and under it the policies that apply to a
    /// user picked.
    /// </summary>
    public sealed partial class DlpCategoriesAndPoliciesPane
    {
        public DlpCategoriesAndPoliciesPane()
        {
            InitializeComponent();
        }
    }
}
