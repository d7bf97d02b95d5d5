/*
 * Read-only row model that describes how one policy applies, for display. It copies the policy's
 * id, takes a caller-supplied title, and turns the policy's Enabled and BlockObjects flags into a
 * localized result text. All values are fixed at construction because every setter is private, and
 * no change notification is raised.
 */
using System;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.AttributeBasedAspects;
using PostSharp.Aspects;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
  public class DlpApplicablePolicyViewModel    
  {
    private String _title;
    private String _result;
    private Guid _id;


    [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
    public DlpApplicablePolicyViewModel(IResourceProvider resourceProvider, IDlpPolicy policy, String title)
    {
      Id = policy.Id;
      // The title comes from the caller rather than from the policy object.
      Title = title;
      // Disabled takes precedence: when Enabled is false the result is Disabled whatever
      // BlockObjects holds. An enabled policy gives Block when BlockObjects is true and Pass
      // otherwise. Example: Enabled=true with BlockObjects=false gives Pass.
      Result = policy.Enabled ? 
                policy.BlockObjects ? resourceProvider.GetString_DlpCategoriesAndPolicies_PolicyApplicability_PolicyResult_Block() : 
                resourceProvider.GetString_DlpCategoriesAndPolicies_PolicyApplicability_PolicyResult_Pass() :
                resourceProvider.GetString_DlpCategoriesAndPolicies_PolicyApplicability_PolicyResult_Disabled();
    }

    public String Title
    {
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      get
      {
        return _title;
      }
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      private set
      {
        _title = value;
      }
    }

    public String Result
    {
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      get
      {
        return _result;
      }
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      private set
      {
        _result = value;
      }
    }

    public Guid Id
    {
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      get
      {
        return _id;
      }
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      private set
      {
        _id = value;
      }
    }
  }
}
