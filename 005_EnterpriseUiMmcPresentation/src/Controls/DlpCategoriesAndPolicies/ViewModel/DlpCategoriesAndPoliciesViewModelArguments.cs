/*
 * Bundles the services, callbacks and UI helpers needed by the DLP categories and policies view
 * model into one object, so they travel through a single constructor argument. Every value is set
 * once in the constructor and exposed through a get-only property. Nothing here calls them, so
 * whoever builds and reads this object decides the order and sharing among them.
 */
using System;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using PostSharp.Patterns.Contracts;
using IHelpExecutor = Enterprise.Ui.Mmc.Presentation.ViewModel.IHelpExecuter;
using Enterprise.Ui.Mmc.InputServices;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
	public sealed class DlpCategoriesAndPoliciesViewModelArguments
	{
		#region constructors

		/// <summary>
		/// Each parameter carries PostSharp's NotNull contract, which makes a null argument fail
		/// with an exception at entry. That lets every property below be read without null checks.
		/// </summary>
		public DlpCategoriesAndPoliciesViewModelArguments
		(
			[NotNull] ISubsetTypeManager subsetTypeManager,
			[NotNull] ITrackableAsyncOperationPerformer operationPerformer,
			[NotNull] IResourceProvider resourceProvider,
			[NotNull] Func<Action> refreshPaneAction,

			[NotNull] IEntityRequester<IDlpKeywordsCategory> keywordsCategorySettingsRequester,
			[NotNull] IDlpEditableCategorySubsetsEditor<IDlpKeywordsCategory> keywordsCategorySubsetsEditor,

			[NotNull] IUiSdfCategoryImportPerformer uiSdfImportPerformer,
			[NotNull] IUiFingerprintImportPerformer<QuoteFingerprintCategoryImportSettings> uiQuoteFingerprintingImportPerformer,
			[NotNull] IUiFingerprintImportPerformer<TemplateFingerprintCategoryImportSettings> uiTemplateFingerprintingImportPerformer,

			[NotNull] IPolicySettingsManager policySettingsManager,
			[NotNull] IDlpCategoryViewModelListUpdater categoryViewModelListUpdater,

			[NotNull] IUserNotifier notifier,
			[NotNull] IDialogPresenter dialogPresenter,
			[NotNull] IHelpExecutor helpExecutor
			)
		{
			SubsetTypeManager = subsetTypeManager;
			OperationPerformer = operationPerformer;
			ResourceProvider = resourceProvider;
			// Stored as Func<Action> rather than Action: a caller first invokes it to obtain the
			// Action, so building the refresh step and running it are separate calls.
			RefreshPaneAction = refreshPaneAction;

			KeywordsCategorySettingsRequester = keywordsCategorySettingsRequester;
			KeywordsCategorySubsetsEditor = keywordsCategorySubsetsEditor;

			UiSdfImportPerformer = uiSdfImportPerformer;
			UiQuoteFingerprintingImportPerformer = uiQuoteFingerprintingImportPerformer;
			UiTemplateFingerprintingImportPerformer = uiTemplateFingerprintingImportPerformer;

			PolicySettingsManager = policySettingsManager;
			CategoryViewModelListUpdater = categoryViewModelListUpdater;
			Notifier = notifier;

			DialogPresenter = dialogPresenter;
			HelpExecutor = helpExecutor;
		}


		#endregion

		#region public

		/// <summary>
		/// These are get-only auto-properties, so no reference can be swapped after construction,
		/// though the objects they point to may still change state.
		/// </summary>
		public IUserNotifier Notifier { get; }
		public IUiSdfCategoryImportPerformer UiSdfImportPerformer { get; }
		public IUiFingerprintImportPerformer<QuoteFingerprintCategoryImportSettings> UiQuoteFingerprintingImportPerformer { get; }
		public IUiFingerprintImportPerformer<TemplateFingerprintCategoryImportSettings> UiTemplateFingerprintingImportPerformer { get; }
		public IPolicySettingsManager PolicySettingsManager { get; }
		public IDlpCategoryViewModelListUpdater CategoryViewModelListUpdater { get; }
		public ISubsetTypeManager SubsetTypeManager { get; }
		public ITrackableAsyncOperationPerformer OperationPerformer { get; }
		public IResourceProvider ResourceProvider { get; }
		public Func<Action> RefreshPaneAction { get; }
		public IEntityRequester<IDlpKeywordsCategory> KeywordsCategorySettingsRequester { get; }
		public IDlpEditableCategorySubsetsEditor<IDlpKeywordsCategory> KeywordsCategorySubsetsEditor { get; }
		public IDialogPresenter DialogPresenter { get; }

		public IHelpExecutor HelpExecutor { get; }
		#endregion
	}
}
