/*
 * Lets the user enable or disable the subcategories of a compliance category in a modal dialog and
 * stores the choices in the disabled-subcategory configuration subset. EditCategory runs a tracked
 * async operation that loads the subset and returns an action that shows the dialog. If the user
 * confirms, SaveAsync starts a second tracked operation that merges the choices into that same
 * loaded subset object and saves it. The edit-started queue receives the dialog's view model once
 * per edit.
 */
using System;
using System.Linq;
using Enterprise.Common.Collections;
using Enterprise.Common.Localizing;
using Enterprise.Common.Threading;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
	/// <summary>
	/// Edits a <see cref="DlpCategoryItemViewModelBase"/> derivative.
	/// </summary>
	public sealed class DlpComplianceCategoryEditor
	{
		private readonly ITrackableAsyncOperationPerformer _asyncOperationPerformer;
		private readonly IConfigurationManager _configurationManager;
		private readonly IDialogPresenter _dialogPresenter;
		private readonly IBlockingQueue<DlpComplianceCategoryViewModel> _editStartedQueue;
		private readonly IHelpExecuter _helpExecuter;
		/// <summary>
		/// Invoked inside the save operation after Save returns; the Action it yields becomes that
		/// operation's result.
		/// </summary>
		private readonly Func<Action> _onSuccessEdit;
		private readonly IResourceProvider _resourceProvider;

		/// <summary>
		/// Creates a new instance using the given parameters.
		/// </summary>
		public DlpComplianceCategoryEditor(
			IResourceProvider resourceProvider,
			IDialogPresenter dialogPresenter,
			IConfigurationManager configurationManager,
			ITrackableAsyncOperationPerformer asyncOperationPerformer,
			Func<Action> onSuccessEdit,
			IBlockingQueue<DlpComplianceCategoryViewModel> editStartedQueue,
			IHelpExecuter helpExecuter)
		{
			_resourceProvider = resourceProvider;
			_dialogPresenter = dialogPresenter;
			_configurationManager = configurationManager;
			_asyncOperationPerformer = asyncOperationPerformer;
			_onSuccessEdit = onSuccessEdit;
			_editStartedQueue = editStartedQueue;
			_helpExecuter = helpExecuter;
		}

		/// <summary>
		/// Edits <paramref name="complianceCategory"/>.
		/// </summary>
		public void EditCategory(DlpSubcategorizedComplianceCategory complianceCategory, string helpTopic)
		{
			_asyncOperationPerformer.Execute(new AsyncOperation(_resourceProvider.GetString_Common_SavingData(), tracker =>
			{
				// Loaded once per edit; this same instance feeds the view model and is later
				// changed in place and saved, so the merge works on what was read before the
				// dialog opened.
				var disabledSubcategories = _configurationManager.Load<IDlpDisabledSubcategoryListSubset>();

				return () =>
					{
						using (var dialog = CreateDialog(complianceCategory))
						{
							var viewModel = new DlpComplianceCategoryViewModel(
								complianceCategory,
								disabledSubcategories,
								helpTopic,
								dialog.DialogCloser,
								_helpExecuter);
							dialog.Initialize(new DlpComplianceCategoryView {DataContext = viewModel}, viewModel);

							var onceDoer = new OnceDoer();
							// Activated can fire each time the dialog regains focus; OnceDoer
							// limits the enqueue to the first activation.
							dialog.Activated += (_, __) => onceDoer.DoOnce(() => _editStartedQueue.Enqueue(viewModel));

							// Any result other than OK discards the edits. The using block
							// disposes the dialog either way, after SaveAsync has only started the
							// save.
							if (_dialogPresenter.ShowDialog(dialog) == System.Windows.Forms.DialogResult.OK)
							{
								SaveAsync(disabledSubcategories, viewModel);
							}
						}
					};
			}));
		}

		private CancelableWindowsFormHostingWpfView CreateDialog(DlpSubcategorizedComplianceCategory complianceCategory)
		{
			return new CancelableWindowsFormHostingWpfView(
				_resourceProvider.GetString_Dlp_Compliance_CategoryDescriptionDialog_Caption(complianceCategory.Name))
			{
				MaximizeBox = false,
				MinimizeBox = false
			};
		}

		private void SaveAsync(IDlpDisabledSubcategoryListSubset disabledSubcategories, DlpComplianceCategoryViewModel viewModel)
		{
			_asyncOperationPerformer.Execute(_resourceProvider.GetString_Common_SavingData(), () =>
			{
				// Subcategories shown in the dialog are removed from the old disabled set, and
				// those left unchecked are added back, so disabled IDs of other categories
				// survive. E.g. old {A, X}, dialog shows A enabled and B disabled: Except gives
				// {X}, Union gives {X, B}.
				var newDisabled = disabledSubcategories.Items
					.Except(viewModel.Subcategories.Select(subcategory => subcategory.Id)) // remove all current subcategories from the old set
					.Union(viewModel.Subcategories.Where(subcategory => !subcategory.IsEnabled).Select(subcategory => subcategory.Id)) // add those current subcategories that are disabled
					.ToArray();
				disabledSubcategories.Items.ReplaceContentWithRange(newDisabled);

				_configurationManager.Save(disabledSubcategories);

				return _onSuccessEdit();
			});
		}
	}
}
