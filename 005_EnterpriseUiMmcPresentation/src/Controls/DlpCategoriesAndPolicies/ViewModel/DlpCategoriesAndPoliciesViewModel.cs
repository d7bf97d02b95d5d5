/*
 * Holds the DLP category tree shown in the pane and tracks one selected category or policy. It
 * exposes commands to create four kinds of category, add a policy to the selected category, and
 * edit or remove the selected item. Category lists arrive through UpdateCategories, which merges
 * them into an observable collection and selects the first category when nothing is selected.
 * Creation commands pass work to requesters or import performers from Arguments, together with
 * callbacks that refresh the pane and then select the new category by its Guid. Selection changes
 * re-raise CanExecuteChanged so bound buttons follow the selection.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Configuration.Subsets.Dlp;
	using Enterprise.Common.Localizing;
	using Presentation.AsyncOperations;
	using Presentation.Commands;
	using Services;
	using Presentation.ViewModel;

	public class DlpCategoriesAndPoliciesViewModel : ViewModelBase, IDlpCategoriesConsumer, IPolicyPresenter
	{
		public DlpCategoriesAndPoliciesViewModel(DlpCategoriesAndPoliciesViewModelArguments arguments)
		{
			Arguments = arguments;
			// An observable collection lets bindings see changes in place; the updater mutates
			// this same instance rather than replacing it.
			_dlpCategories = new System.Collections.ObjectModel.ObservableCollection<DlpCategoryItemViewModelBase>();
			CreateKeywordsCategoryCommand = new TitledCommand(CreateKeywordsCategory, Arguments.ResourceProvider.GetString_DlpCategoriesAndPolicies_KeywordsCategory());
			CreateSdfCategoryCommand = new TitledCommand(CreateSdfCategory, Arguments.ResourceProvider.GetString_DlpCategoriesAndPolicies_SdfCategory());
			_createQuoteFingerprintingCategoryCommand = new TitledCommand(CreateQuoteFingerprintingCategory, Arguments.ResourceProvider.GetString_DlpCategoriesAndPolicies_QuoteFingerprintingCategory());
			_createTemplateFingerprintingCategoryCommand = new TitledCommand(CreateTemplateFingerprintingCategory, Arguments.ResourceProvider.GetString_DlpCategoriesAndPolicies_TemplateFingerprintingCategory());
			// These CanExecute checks read _selectedItem, so they are re-evaluated only when
			// SetSelectedItem raises CanExecuteChanged.
			CreatePolicyCommand = new CommandSkeleton(CreatePolicy, () => _selectedItem != null);
			RemoveSelectedItemCommand = new CommandSkeleton(RemoveSelectedItem, () => _selectedItem != null && _selectedItem.CanBeRemoved);
			// Calls Edit without a null check and relies on the CanExecute guard to keep
			// _selectedItem non-null.
			EditSelectedItemCommand = new CommandSkeleton(() => _selectedItem.Edit(), () => _selectedItem != null);
			// The command parameter is cast, so it must implement
			// IDlpCategoriesAndPoliciesTreeItemViewModel or an InvalidCastException is thrown.
			ChangeSelectedItemsCommand = new CommandSkeleton(parameter => SetSelectedItem((IDlpCategoriesAndPoliciesTreeItemViewModel)parameter));
		}

		public IEnumerable<DlpCategoryItemViewModelBase> DlpCategories { get { return _dlpCategories; } }

		public TitledCommand CreateKeywordsCategoryCommand { get; private set; }

		public TitledCommand CreateSdfCategoryCommand { get; private set; }

		public CommandSkeleton CreatePolicyCommand { get; private set; }

		public CommandSkeleton EditSelectedItemCommand { get; private set; }

		public CommandSkeleton RemoveSelectedItemCommand { get; private set; }

		public System.Windows.Input.ICommand ChangeSelectedItemsCommand { get; private set; }

		public virtual IEnumerable<TitledCommand> CreateCategoryCommands
		{
			get
			{
				// A new array is built on every get, listing the four creation commands in menu
				// order; the property is virtual so derived types can change the set.
				return new[]
					{
						CreateKeywordsCategoryCommand,
						CreateSdfCategoryCommand,
						_createQuoteFingerprintingCategoryCommand,
						_createTemplateFingerprintingCategoryCommand
					};
			}
		}

		public void UpdateCategories(DlpCategoryItemViewModelBase[] sourceCategories)
		{
			// The updater merges sourceCategories into _dlpCategories, and the selection fallback
			// runs only after that merge.
			Arguments.CategoryViewModelListUpdater.UpdateCategories(_dlpCategories, sourceCategories);
			SelectFirstCategoryIfNoCategoriesSelected();
		}

		public void OpenPolicyById(Guid guid)
		{
			// Flattens every category's policies and takes the first one whose PolicyId matches,
			// so a duplicated id opens the first match in category order.
			var policy = DlpCategories.SelectMany(category => category.DlpPolicies)
				.FirstOrDefault(policy => policy.PolicyId.Equals(guid));
			if (policy != null)
			{
				policy.Edit();
			}
			else
			{
				Arguments.Notifier.Inform(Arguments.ResourceProvider.GetString_DlpCategoriesAndPolicies_PolicyNotFound());
			}
		}

		protected DlpCategoriesAndPoliciesViewModelArguments Arguments { get; private set; }

		internal void SelectCategory(Guid categoryId)
		{
			// Single throws if no category, or more than one, has this id.
			SetSelectedItem(DlpCategories.Single(category => category.Category.Id == categoryId));
		}

		protected Action RefreshPaneAndSelectNewCategory(Guid newCategoryId)
		{
			// RefreshPaneAction is invoked now to obtain the refresh delegate; the returned action
			// runs it before selecting, so the new category is in DlpCategories by the time Single
			// searches for it.
			var refreshPaneAction = Arguments.RefreshPaneAction();
			return
				() =>
					{
						refreshPaneAction();
						SelectCategory(newCategoryId);
					};
		}

		private void SelectFirstCategoryIfNoCategoriesSelected()
		{
			if (_dlpCategories.Any() && _selectedItem == null)
			{
				SetSelectedItem(DlpCategories.First());
			}
		}

		private void SetSelectedItem(IDlpCategoriesAndPoliciesTreeItemViewModel itemToSelect)
		{
			// Reselecting the same instance returns early, so no flag is set and no
			// CanExecuteChanged events are raised.
			if (ReferenceEquals(_selectedItem, itemToSelect))
			{
				return;
			}

			_selectedItem = itemToSelect;

			_selectedItem.IsSelected = true;

			EditSelectedItemCommand.RaiseCanExecuteChanged();
			RemoveSelectedItemCommand.RaiseCanExecuteChanged();
			CreatePolicyCommand.RaiseCanExecuteChanged();
		}

		private void CreateKeywordsCategory()
		{
			// The category gets a fresh Id and a default name before the requester sees it; the id
			// is kept so selection can find the category after saving.
			var newCategory = Arguments.SubsetTypeManager.CreateObject<IDlpKeywordsCategory>();
			newCategory.Id = Guid.NewGuid();
			newCategory.Name = Arguments.ResourceProvider.GetString_DlpCategory_DefaultName();
			Arguments.KeywordsCategorySettingsRequester.Request(category =>
				{
					// Saving runs as an async operation whose delegate adds the category and
					// returns the refresh-and-select action.
					Arguments.OperationPerformer.Execute(new AsyncOperation(
						Arguments.ResourceProvider.GetString_Common_SavingData(),
						_ =>
							{
								Arguments.KeywordsCategorySubsetsEditor.AddCategory(category);
								return RefreshPaneAndSelectNewCategory(newCategory.Id);
							}));
				},
				newCategory);
		}

		private void CreateSdfCategory()
		{
			var newCategoryId = Guid.NewGuid();
			// The id is generated first so both the import and the selection callback use the same
			// Guid.
			Arguments.UiSdfImportPerformer.CreateCategory(newCategoryId, () => RefreshPaneAndSelectNewCategory(newCategoryId));
		}

		private void CreateQuoteFingerprintingCategory()
		{
			var newCategoryId = Guid.NewGuid();
			// Results are copied to an array before building the dialog action; the numeric
			// argument passed to the description provider differs from the template-fingerprinting
			// one.
			Arguments.UiQuoteFingerprintingImportPerformer.CreateCategory(
				newCategoryId,
				results => GetShowResultsAction(
					newCategoryId,
					results.ToArray(),
					new FingerprintOperationStatusDescriptionProvider(Arguments.ResourceProvider, 1000)));
		}

		private void CreateTemplateFingerprintingCategory()
		{
			var newCategoryId = Guid.NewGuid();
			Arguments.UiTemplateFingerprintingImportPerformer.CreateCategory(
				newCategoryId,
				results => GetShowResultsAction(
					newCategoryId,
					results.ToArray(),
					new FingerprintOperationStatusDescriptionProvider(Arguments.ResourceProvider, 250)));
		}

		private Action GetShowResultsAction(Guid newCategoryId, DlpFingerprintCategoryFileOperationResult[] results, FingerprintOperationStatusDescriptionProvider operationStatusDescriptionProvider)
		{
			Action addedAction = GetRefreshAndSelectIfPossibleAction(newCategoryId);

			return results.GetShowResultsAction(
				addedAction,
				Arguments.ResourceProvider.GetString_DlpCategory_FingerprintingAddOperationResults(),
				Arguments.ResourceProvider,
				Arguments.HelpExecutor,
				Arguments.DialogPresenter,
				operationStatusDescriptionProvider,
				false);
		}

		/// <summary>
		/// Unlike RefreshPaneAndSelectNewCategory, this looks the category up with FirstOrDefault
		/// and skips selection when it is absent after refresh, so no exception is thrown.
		/// </summary>
		private Action GetRefreshAndSelectIfPossibleAction(Guid newCategoryId)
		{
			Action refreshPaneAction = Arguments.RefreshPaneAction();

			Action addedAction = () =>
				{
					refreshPaneAction();
					DlpCategoryItemViewModelBase newCategory = DlpCategories.FirstOrDefault(category => category.Category.Id == newCategoryId);
					if (newCategory != null)
					{
						SetSelectedItem(newCategory);
					}
				};
			return addedAction;
		}

		private void CreatePolicy()
		{
			// Precondition: _selectedItem is non-null, guaranteed by CreatePolicyCommand's
			// CanExecute.
			var category = _selectedItem.Category;
			Arguments.PolicySettingsManager.AskToAddPolicy(category);
		}

		private void RemoveSelectedItem()
		{
			// The item is captured before Remove so its parent category can still be looked up
			// afterwards.
			var selectedItem = _selectedItem;
			_selectedItem.Remove();

			SelectParentCategoryWhenPolicyRemoving(selectedItem);
		}

		private void SelectParentCategoryWhenPolicyRemoving(IDlpCategoriesAndPoliciesTreeItemViewModel selectedItem)
		{
			// Only a removed policy moves selection to its parent category; for a removed category
			// nothing further happens here.
			var selectedPolicy = selectedItem as DlpPolicyItemViewModel;
			if (selectedPolicy == null)
			{
				return;
			}

			SelectCategory(selectedPolicy.Category.Id);
		}

		private readonly ICollection<DlpCategoryItemViewModelBase> _dlpCategories;
		private readonly TitledCommand _createQuoteFingerprintingCategoryCommand;
		private readonly TitledCommand _createTemplateFingerprintingCategoryCommand;
		/// <summary>
		/// The one selection state read by the three selection-dependent commands and by
		/// CreatePolicy and RemoveSelectedItem.
		/// </summary>
		private IDlpCategoriesAndPoliciesTreeItemViewModel _selectedItem;
	}
}
