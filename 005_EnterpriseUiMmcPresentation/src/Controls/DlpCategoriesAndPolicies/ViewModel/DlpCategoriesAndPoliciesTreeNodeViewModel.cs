/*
 * Base for tree-node view models that holds selection and expansion state. It calls the base
 * class's OnPropertiesChanged each time either flag is set, even when the new value equals the old
 * one.
 */
using Enterprise.Ui.Mmc.Presentation.AttributeBasedAspects;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using PostSharp.Aspects;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
  public class DlpCategoriesAndPoliciesTreeNodeViewModel : ViewModelBase, ITreeNode
  {
    private bool _isSelected;
    private bool _isExpanded;

    public bool IsSelected
    {
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      get
      {
        return _isSelected;
      }
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      set
      {
        _isSelected = value;
        // The field is assigned before notifying, so listeners that read IsSelected see the new
        // value.
        OnPropertiesChanged();
      }
    }

    public bool IsExpanded
    {
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      get
      {
        return _isExpanded;
      }
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      set
      {
        _isExpanded = value;
        // As with IsSelected, this notifies on every assignment, including repeats of the same
        // value.
        OnPropertiesChanged();
      }
    }
  }
}
