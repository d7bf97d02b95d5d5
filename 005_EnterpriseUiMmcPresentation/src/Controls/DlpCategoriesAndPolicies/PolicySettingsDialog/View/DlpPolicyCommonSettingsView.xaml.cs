/*
 * Code-behind for the policy common settings view; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.View
{
	public partial class DlpPolicyCommonSettingsView : UserControl
	{
		public DlpPolicyCommonSettingsView()
		{
			InitializeComponent();
		}
	}
}
