/*
 * Code-behind for a WPF user control with no logic of its own; its content comes from the paired
 * XAML.
 */
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    public partial class DlpCategoryPreview : UserControl
    {
        public DlpCategoryPreview()
        {
            InitializeComponent();
        }
    }
}
