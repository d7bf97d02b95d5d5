/*
 * Code-behind for the policy actions view; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.View
{
	public partial class DlpPolicyActionsView : UserControl
	{
		public DlpPolicyActionsView()
		{
			InitializeComponent();
		}
	}
}
