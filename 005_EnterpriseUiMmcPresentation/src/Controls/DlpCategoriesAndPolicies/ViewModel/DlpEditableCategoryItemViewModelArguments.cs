/*
 * Parameter bundle for editable category item view models. It forwards the shared services to the
 * base arguments class and adds the subsets editor and settings requester typed for TCategory.
 * Both added properties are assigned once in the constructor and have private setters.
 */
using System;
using System.Globalization;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.AttributeBasedAspects;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using PostSharp.Extensibility;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
  /// <summary>
  /// A priority-2 boundary aspect is multicast to public and non-public members of this type,
  /// logging them with the ThrowExceptionAfterPostSharpLogging strategy. The target type string
  /// uses the CLR generic name with its `1 arity suffix, so renaming the class or changing its
  /// number of type parameters means updating this string.
  /// </summary>
  [OnMethodBoundaryAspect(Priority = 2, AspectLogKind = AspectLogKind.Logging,
    AspectPostSharpExceptionStrategy = AspectPostSharpExceptionStrategy.ThrowExceptionAfterPostSharpLogging, 
    AttributeTargetMemberAttributes = MulticastAttributes.Public | MulticastAttributes.NonPublic, 
    AttributeTargetTypes="Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel.DlpEditableCategoryItemViewModelArguments`1")]
  public class DlpEditableCategoryItemViewModelArguments<TCategory> : DlpCategoryItemViewModelArguments where TCategory : IDlpCategory
  {
    public DlpEditableCategoryItemViewModelArguments(
      IDlpEditableCategorySubsetsEditor<TCategory> categorySubsetsEditor,
      IConfirmationRequester confirmationRequester, IEntityRequester<TCategory> categorySettingsRequester,
      ITrackableAsyncOperationPerformer operationPerformer, IResourceProvider resourceProvider,
      IFormatProvider formatProvider, Func<Action> onSuccessEdit,
      IRemoveCategoryConfirmationMessageProvider removeCategoryConfirmationMessageProvider,
      IDlpSettingsContainer dlpSettingsContainer, ISubsetTypeManager subsetTypeManager, CultureInfo cultureInfo, IDirectoryEntryFactory directoryEntryFactory, IComponentLogger logger)
      : base(confirmationRequester, operationPerformer, resourceProvider, formatProvider, onSuccessEdit,
      removeCategoryConfirmationMessageProvider, dlpSettingsContainer, subsetTypeManager, cultureInfo, directoryEntryFactory, logger)
    {
      // Neither value is checked for null.
      CategorySubsetsEditor = categorySubsetsEditor;
      CategorySettingsRequester = categorySettingsRequester;
    }

    public IDlpEditableCategorySubsetsEditor<TCategory> CategorySubsetsEditor
    {
      // These accessors carry their own boundary aspect at priority 6 whose log kind is None.
      [OnMethodBoundaryAspect(Priority = 6, AspectLogKind = AspectLogKind.None)]
      get;
      [OnMethodBoundaryAspect(Priority = 6, AspectLogKind = AspectLogKind.None)]
      private set;
    }

    public IEntityRequester<TCategory> CategorySettingsRequester
    {
      [OnMethodBoundaryAspect(Priority = 6, AspectLogKind = AspectLogKind.None)]
      get;
      [OnMethodBoundaryAspect(Priority = 6, AspectLogKind = AspectLogKind.None)]
      private set;
    }
  }
}
