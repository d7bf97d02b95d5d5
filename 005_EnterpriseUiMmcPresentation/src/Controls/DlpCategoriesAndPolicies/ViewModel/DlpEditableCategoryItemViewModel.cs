/*
 * Adds editing and removal for categories of a concrete type by delegating to a typed category
 * subsets editor. Edit passes a clone from the subset type manager to a settings requester. When
 * the requester calls back with updated settings, UpdateCategory runs inside the operation
 * performer and the success-edit callback's result is returned. Removal deletes the category by
 * its id.
 */
using System.Collections.Generic;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
  public abstract class DlpEditableCategoryItemViewModel<TCategory> : DlpCategoryItemViewModelBase
    where TCategory : class, IDlpCategory
  {
    private readonly IEntityRequester<TCategory> _categorySettingsRequester;
    private readonly IDlpEditableCategorySubsetsEditor<TCategory> _categorySubsetsEditor;

    protected DlpEditableCategoryItemViewModel(
      IDlpCategory category, IEnumerable<DlpPolicyItemViewModel> dlpPolicies,
      DlpEditableCategoryItemViewModelArguments<TCategory> arguments, ICategoryCaptionProvider categoryCaptionProvider)
      : base(category, dlpPolicies, arguments, categoryCaptionProvider)
    {
      _categorySettingsRequester = arguments.CategorySettingsRequester;
      _categorySubsetsEditor = arguments.CategorySubsetsEditor;
    }

    public override void Edit()
    {
      // The clone is created before Request is called, since it is an argument to Request. The
      // update lambda runs only when the requester invokes it with updated settings.
      _categorySettingsRequester.Request(updatedCategorySettings =>
        Arguments.OperationPerformer.Execute(Arguments.ResourceProvider.GetString_Common_SavingData(), () =>
        {
          _categorySubsetsEditor.UpdateCategory(updatedCategorySettings);
          return Arguments.OnSuccessEdit();
        }), CreateCategoryCloneForEditing());
    }

    protected override void RemoveInternal()
    {
      // Removal is by Id, so it targets the stored category matching the current Category's id.
      _categorySubsetsEditor.RemoveCategoryById(Category.Id);
    }

    protected abstract TCategory GetCategory();

    private TCategory CreateCategoryCloneForEditing()
    {
      // GetCategory comes from the derived class, and the requester receives the result of
      // SubsetTypeManager.CloneObject rather than that object itself.
      return Arguments.SubsetTypeManager.CloneObject(GetCategory()); 
    }
  }
}
