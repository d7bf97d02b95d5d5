namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TemplateCategoryItemsTable.xaml
    /// </summary>
    public partial class TemplateCategoryItemsTable : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TemplateCategoryItemsTable"/> class.
        /// </summary>
        public TemplateCategoryItemsTable()
        {
            // Loads the markup from TemplateCategoryItemsTable.xaml. Code that touches named
            // elements must run after this call.
            this.InitializeComponent();
        }
    }
}
