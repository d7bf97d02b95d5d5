/*
 * Code-behind for the WPF control that shows the add-policy wizard. AddPolicyWizard sets its
 * DataContext to the navigation view model, and InitializeComponent loads the markup.
 */
using System.Windows;
using System.Windows.Controls;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.WizardView;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.View
{
    /// <summary>
    /// Interaction logic for AddPolicyWizardView.xaml
    /// </summary>
    public partial class AddPolicyWizardView : UserControl
    {
        public AddPolicyWizardView()
        {
            InitializeComponent();
        }
    }
}
