/*
 * Drives the compliance-category edit dialog from a test thread, as a user would, and checks the
 * result in stored configuration. The test first clears the stored disabled list. It then selects
 * two categories in turn and disables all their subcategories. It re-enables the first category
 * and checks the stored list after each stage. UI work always goes through the UI job executer,
 * while the dialog's view model reaches the test thread through the blocking queue.
 */
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Threading;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using System;
using System.Linq;
using Enterprise.Common.Ui;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Tests
{
	public sealed class ManagementOfComplianceSubcategoriesTestFacade : IManagementOfComplianceSubcategoriesTestFacade
	{
		private readonly DlpCategoriesAndPoliciesViewModel _categoriesAndPoliciesViewModel;

		private readonly IUiJobExecuter _uiExecuter;

		private readonly IBlockingQueue<DlpComplianceCategoryViewModel> _complianceCategoryViewModelsQueue;

		private readonly IConfigurationManager _configurationManager;

		/// <summary>
		/// Fixed category IDs the test selects; each has a matching array of subcategory IDs below.
		/// </summary>
		private readonly Guid _pornographyCategoryId = new Guid("B5B2F757-F519-465C-ABC1-80A5AD87F7C4");
		private readonly Guid _weaponsCategoryId = new Guid("0A7B91E0-B7A0-4F35-848D-809EF3987376");

		private readonly Guid[] _pornographySubcategories =
			{
				new Guid("15FAE81B-7EA7-4983-A924-098F6553BF6A"),
				new Guid("0CD331B8-9091-4C11-83CD-744DC0C734CF"),
				new Guid("AABEF535-4874-453B-89E6-D23ECEBA3523"),
				new Guid("9B0C0BCD-8876-4DC8-8C6C-7324560F56CC")
			};

		private readonly Guid[] _weaponsSubcategories =
			{
				new Guid("DDECD2B2-6101-44A3-B008-3BAE12B546B3"),
				new Guid("C372F269-1777-4AAC-A689-A0746A273598"),
				new Guid("625085B3-6D26-466E-BBA4-AB1AEF08BD76"),
				new Guid("0469FDE1-4D64-48D7-8226-B8C4B8E4D628")
			};

		public ManagementOfComplianceSubcategoriesTestFacade(IUiJobExecuter uiExecuter, IBlockingQueue<DlpComplianceCategoryViewModel> complianceCategoryViewModelsQueue, IConfigurationManager configurationManager, DlpCategoriesAndPoliciesViewModel categoriesAndPoliciesViewModel)
		{
			_uiExecuter = uiExecuter;
			_complianceCategoryViewModelsQueue = complianceCategoryViewModelsQueue;

			_configurationManager = configurationManager;

			_categoriesAndPoliciesViewModel = categoriesAndPoliciesViewModel;
		}

		public void TestChangeStatusOfSubcategoriesThroughUI()
		{
			EnableAllSubcategoriesOfAllCategories();

			SelectCategory(_pornographyCategoryId);
			DisableAllSubcategoriesOfSelectedCategory();

			SelectCategory(_weaponsCategoryId);
			DisableAllSubcategoriesOfSelectedCategory();

			// At this point the stored disabled list should hold both categories' subcategories,
			// so the union of both arrays is the expected set.
			ValidateDisabledSubcategories(_pornographySubcategories.Union(_weaponsSubcategories));

			// Re-enable subcategories of the first category. 
			SelectCategory(_pornographyCategoryId);
			EnableAllSubcategoriesOfSelectedCategory();

			// Check that the subcategories of the first category are enabled.
			ValidateDisabledSubcategories(_weaponsSubcategories);
		}


		private void EnableAllSubcategoriesOfSelectedCategory()
		{
			ChangeStatusOfAllSubcategoriesOfSelectedCategory(true);
		}

		private void DisableAllSubcategoriesOfSelectedCategory()
		{
			ChangeStatusOfAllSubcategoriesOfSelectedCategory(false);
		}

		private void ChangeStatusOfAllSubcategoriesOfSelectedCategory(bool isEnabled)
		{
			// Emptied first so that the view model dequeued next comes from this edit, not from an
			// earlier one.
			_complianceCategoryViewModelsQueue.DropQueueContent();

			// Starts the edit command as a UI job and keeps only the action that waits for it. The
			// wait happens at the end, after OK has been pressed on the dialog.
			Action editJobAwaiter = _uiExecuter.GetJobAwaiter(() => _categoriesAndPoliciesViewModel.EditSelectedItemCommand.ExecuteChecked());

			// Blocks for up to 10 seconds until the edit command produces the category dialog's
			// view model.
			DlpComplianceCategoryViewModel complianceCategoryViewModel = _complianceCategoryViewModelsQueue.Dequeue(TimeSpan.FromSeconds(10));

			// Subcategory flags are changed and OK is executed on the UI thread, as one job.
			_uiExecuter.Add(() =>
				{
					complianceCategoryViewModel.Subcategories.ForEach(subcategory => subcategory.IsEnabled = isEnabled);
					complianceCategoryViewModel.OkCommand.ExecuteChecked();
				});

			editJobAwaiter();
		}

		private void SelectCategory(Guid categoryId)
		{
			// Invokes the returned awaiter at once, so the selection has finished before the next
			// step runs.
			_uiExecuter.GetJobAwaiter(() => _categoriesAndPoliciesViewModel.SelectCategory(categoryId))();
		}

		private void EnableAllSubcategoriesOfAllCategories()
		{
			// Clearing the stored disabled-subcategory list leaves every subcategory of every
			// category enabled.
			_configurationManager.Modify<IDlpDisabledSubcategoryListSubset>(x => x.Items.Clear());
		}

		private void ValidateDisabledSubcategories(System.Collections.Generic.IEnumerable<Guid> expectedEnabledSubcategories)
		{
			// Passes when every ID in the stored disabled list is in the given set. For example,
			// if the store holds only the four weapons IDs and the set is the weapons array,
			// Except is empty and the check passes.
			bool isExpectedSubcategoriesDisabled = !
			                                       _configurationManager.Load<IDlpDisabledSubcategoryListSubset>().Items.Except(expectedEnabledSubcategories).Any();

			if (!isExpectedSubcategoriesDisabled)
			{
				throw new ApplicationException("Disabled subcategories are not the same as expected.");
			}
		}
	}
}
