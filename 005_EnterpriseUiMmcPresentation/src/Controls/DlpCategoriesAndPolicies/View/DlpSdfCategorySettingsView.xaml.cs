namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DlpSdfCategorySettingsView.xaml.
    /// </summary>
    public partial class DlpSdfCategorySettingsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DlpSdfCategorySettingsView"/> class.
        /// </summary>
        public DlpSdfCategorySettingsView()
        {
            this.InitializeComponent();
        }
    }
}
