/*
 * Code-behind for the wizard page control that shows the common policy settings. Its constructor
 * only loads the markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.WizardView
{
    /// <summary>
    /// Interaction logic for DlpPolicyCommonSettingsWizardView.xaml
    /// </summary>
    public partial class DlpPolicyCommonSettingsWizardView : UserControl
    {
        public DlpPolicyCommonSettingsWizardView()
        {
            InitializeComponent();
        }
    }
}
