/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
  /// <summary>
  /// Interaction logic for DlpComplianceCategoryView.xaml
  /// </summary>
  public partial class DlpComplianceCategoryView : UserControl
  {
    public DlpComplianceCategoryView()
    {
      InitializeComponent();
    }
  }
}
