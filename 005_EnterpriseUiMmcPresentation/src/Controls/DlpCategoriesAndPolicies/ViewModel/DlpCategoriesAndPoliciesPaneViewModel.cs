/*
 * Generic container that pairs the category/policy view model with a policy-applicability view
 * model for one pane. It is parameterized by the policy type and the subset type that holds those
 * policies. The constructor is protected, so only derived classes build it, and they supply both
 * parts.
 */
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using PostSharp.Aspects;
using Enterprise.Ui.Mmc.Presentation.AttributeBasedAspects;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
  /// <summary>
  /// TPolicySubset must be a subset of TPolicy, so the applicability view model works over the same
  /// policy type as the pane.
  /// </summary>
  public class DlpCategoriesAndPoliciesPaneViewModel<TPolicy, TPolicySubset> : ViewModelBase
    where TPolicy : IDlpPolicy
    where TPolicySubset : IDlpPolicySubset<TPolicy>
  {
    private PoliciesApplicabilityViewModel<TPolicy, TPolicySubset> _policiesApplicabilityViewModel;
    private DlpCategoriesAndPoliciesViewModel _dlpCategoriesAndPoliciesViewModel;

    protected DlpCategoriesAndPoliciesPaneViewModel(
      DlpCategoriesAndPoliciesViewModel dlpCategoriesAndPoliciesViewModel,
      PoliciesApplicabilityViewModel<TPolicy, TPolicySubset> policiesApplicabilityViewModel)
    {
      // Both view models are stored as given, with no null check.
      DlpCategoriesAndPoliciesViewModel = dlpCategoriesAndPoliciesViewModel;
      PoliciesApplicabilityViewModel = policiesApplicabilityViewModel;
    }

    public DlpCategoriesAndPoliciesViewModel DlpCategoriesAndPoliciesViewModel
    {
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      get
      {
        return _dlpCategoriesAndPoliciesViewModel;
      }
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      set
      {
        _dlpCategoriesAndPoliciesViewModel = value;
      }
    }

    public PoliciesApplicabilityViewModel<TPolicy, TPolicySubset> PoliciesApplicabilityViewModel
    {
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      get
      {
        return _policiesApplicabilityViewModel;
      }
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      set
      {
        _policiesApplicabilityViewModel = value;
      }
    }
  }
}
