namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for QuoteCategoryItemsTable.xaml
    /// </summary>
    public partial class QuoteCategoryItemsTable : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuoteCategoryItemsTable"/> class.
        /// </summary>
        public QuoteCategoryItemsTable()
        {
            // Loads the markup from QuoteCategoryItemsTable.xaml. Code that touches named elements
            // must run after this call.
            this.InitializeComponent();
        }
    }
}
