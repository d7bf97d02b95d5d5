/*
 * Abstract tree-node view model for one DLP category. It holds the category, an observable list of
 * policy item view models and a preview text, and it exposes remove and edit. Removal first asks
 * for confirmation with a message built from the category id. On confirmation it runs the derived
 * class's RemoveInternal inside the tracked operation performer, labelled with the saving-data
 * text, and then returns the success-edit callback's result. Derived classes supply Edit and
 * RemoveInternal. UpdateProperties copies state from another instance so an existing node can be
 * refreshed in place. Shared services come from the Arguments bundle.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;
using Enterprise.Ui.Mmc.Presentation.AttributeBasedAspects;
using PostSharp.Aspects;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
  public abstract class DlpCategoryItemViewModelBase : DlpCategoriesAndPoliciesTreeNodeViewModel, IDlpCategoryViewModel
  {
    private readonly ICollection<DlpPolicyItemViewModel> _dlpPolicies;
    private IDlpCategory _category;
    private readonly ICategoryCaptionProvider _categoryCaptionProvider;
    private string _categoryPreviewDescription;

    protected DlpCategoryItemViewModelBase(
      IDlpCategory category, IEnumerable<DlpPolicyItemViewModel> dlpPolicies,
      DlpCategoryItemViewModelArguments arguments, ICategoryCaptionProvider categoryCaptionProvider)
    {
      _categoryCaptionProvider = categoryCaptionProvider;
      Arguments = arguments;
      // The incoming sequence is copied into a new ObservableCollection, so later changes to the
      // source sequence are not reflected here.
      _dlpPolicies = new ObservableCollection<DlpPolicyItemViewModel>(dlpPolicies);
      // Category is assigned last, through its setter, so the change notification fires after the
      // captions provider and Arguments are already set.
      Category = category;
    }
    
    public ICollection<DlpPolicyItemViewModel> DlpPolicies
    {
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      get
      {
        return _dlpPolicies;
      }
    }
    
    public IDlpCategory Category
    {
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      get
      {
        return _category;
      }
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      set
      {
        _category = value;
        OnPropertiesChanged();
      }
    }

    public string CategoryCaption
    {
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      get
      {
        // The caption is computed from the current Category on every read rather than cached.
        return _categoryCaptionProvider.GetCategoryCaption(Category);
      }
    }

    public string CategoryPreviewDescription
    {
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      get
      {
        return _categoryPreviewDescription;
      }
      [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
      set
      {
        // Values are truncated to at most 10 lines, with dots added when cut, before being stored,
        // so the getter never returns the full text.
        _categoryPreviewDescription = value.TruncateByLinesAndAddDots(10);
      }
    }

    public virtual bool CanBeRemoved
    {
      get { return true; }
    }

    [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
    public virtual void UpdateProperties(DlpCategoryItemViewModelBase source)
    {
      // Preview text is copied before Category, so the Category setter's notification fires once
      // the new preview is already in place.
      CategoryPreviewDescription = source.CategoryPreviewDescription;
      Category = source.Category;
    }

    public void Remove()
    {
      // Nothing is removed unless the confirmation is accepted. The removal and the OnSuccessEdit
      // call then run inside the operation performer, and the Action that OnSuccessEdit produces
      // is returned to the performer.
      Arguments.ConfirmationRequester.RequestConfirmation(
        Arguments.RemoveCategoryConfirmationMessageProvider.GetConfirmationMessage(Category.Id),
        () => Arguments.OperationPerformer.Execute(Arguments.ResourceProvider.GetString_Common_SavingData(), () =>
        {
          RemoveInternal();
          return Arguments.OnSuccessEdit();
        }),
        ConfirmationDefaultMessageBoxButton.No);
    }

    public abstract void Edit();

    protected abstract void RemoveInternal();

    protected DlpCategoryItemViewModelArguments Arguments { get; }
  }
}
