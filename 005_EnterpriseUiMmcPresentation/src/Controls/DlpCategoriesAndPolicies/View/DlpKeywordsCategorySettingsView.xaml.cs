namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DlpKeywordsCategorySettingsView.xaml.
    /// </summary>
    public partial class DlpKeywordsCategorySettingsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DlpKeywordsCategorySettingsView"/> class.
        /// </summary>
        public DlpKeywordsCategorySettingsView()
        {
            // Loads the markup from DlpKeywordsCategorySettingsView.xaml. Code that touches named
            // elements must run after this call.
            this.InitializeComponent();
        }
    }
}
