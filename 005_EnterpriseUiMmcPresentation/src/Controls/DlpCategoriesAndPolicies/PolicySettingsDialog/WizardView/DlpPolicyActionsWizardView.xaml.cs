/*
 * Code-behind for the wizard page control that shows the policy actions. InitializeComponent loads
 * its XAML markup.
 */
using System.Windows.Controls;
using Enterprise.Ui.Mmc.Presentation.Validation;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.WizardView
{
    public partial class DlpPolicyActionsWizardView : UserControl
    {
        public DlpPolicyActionsWizardView()
        {
            InitializeComponent();
        }
    }
}
