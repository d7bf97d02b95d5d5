/*
 * Shows opened incidents per category as bar rows, with axis tick values and a grand total.
 * Assigning the statistics subset filters its categories by the included-categories configuration
 * and replaces the Categories collection with one row view model per category. Each change to that
 * collection triggers RecalculateQuarters, which derives the four tick values and the total. The
 * pick command opens a category picker, and its callback writes the choice back to configuration
 * and rebuilds the rows. The statistics must be assigned before the command runs, because both
 * paths read it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Dashboard;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
	public sealed class OpenedIncidentsByCategoryStatisticsViewModel :
		ViewModelBase
	{
		public OpenedIncidentsByCategoryStatisticsViewModel(
			IIncludedCategoriesPicker categoriesEntityRequester,
			IConfigurationManager configurationManager,
			IResourceProvider resourceProvider,
			IFormatProvider formatProvider)
		{
			_categoriesEntityRequester = categoriesEntityRequester;

			Categories = new ObservableCollection<OpenedIncidentsForCategoryStatisticsViewModel>();
			// The third handler, RecalculateQuarters, keeps the tick values and total in step with
			// whatever the collection holds; the other two slots are given no-op actions.
			Categories.SubscribeToCollectionChanged(Actions.DoNothing, Actions.DoNothing,
				action: RecalculateQuarters);

			PickCategoriesToDisplay = new CommandSkeleton(action: DoPickCategoriesToDisplay);

			_configurationManager = configurationManager;
			_resourceProvider = resourceProvider;
			_formatProvider = formatProvider;
		}

		public uint FirstQuarter { get; private set; }
		public uint SecondQuarter { get; private set; }
		public uint ThirdQuarter { get; private set; }
		public uint FourthQuarter { get; private set; }
		public ObservableCollection<OpenedIncidentsForCategoryStatisticsViewModel> Categories { get; }
		public uint TotalIncidentsNumber { get; private set; }

		public bool IsSelectedCategoriesCollectionEmpty =>
			this.Categories.Any() == false;

		public IDlpOpenedIncidentsByCategoriesStatisticsSubset OpenedIncidentsByCategoriesStatistics
		{
			get { return _openedIncidentsByCategoriesStatistics; }
			set
			{
				_openedIncidentsByCategoriesStatistics = value;
				// Rows are rebuilt on every assignment, using the configuration as it is at that
				// moment.
				RepopulateCategories(GetIncludedCategories());
			}
		}

		public ICommand PickCategoriesToDisplay { get; private set; }

		private bool IsAllCategoriesSelected =>
			_configurationManager.Load<IDlpCategoriesIncludedInOpenIncidentsChartSubset>()
				.IsAllCategoriesSelected;

		private void RepopulateCategories(IEnumerable<Guid> includedList)
		{
			// A category is shown only if its id is in the included list; ids in the list that are
			// missing from the statistics are simply ignored.
			var categoriesFiltered =
				from category in _openedIncidentsByCategoriesStatistics.IncidentsForCategoryList
				where includedList.Contains(category.DlpCategory.Id)
				select category;

			var categories = categoriesFiltered.ToArray();

			// Max throws on an empty sequence, so an empty selection yields 0. Every row gets the
			// same maximum, so bar lengths are relative to the largest row.
			uint maxIncidentsInRowCount = (uint) (categories.Any() ? categories.Max(
				item => item.InProgressIncidentsCount + item.NewIncidentsCount) : 0);

			Categories.ReplaceContentWithRange(
				from item in categories
				select new OpenedIncidentsForCategoryStatisticsViewModel(item.DlpCategory.Name,
					item.NewIncidentsCount, item.InProgressIncidentsCount,
					maxIncidentsInRowCount, _resourceProvider, _formatProvider));

		}

		private IEnumerable<Guid> GetIncludedCategories()
		{
			var includedCategoriesSubset = _configurationManager.Load<IDlpCategoriesIncludedInOpenIncidentsChartSubset>();

			// When "all selected" is set, the stored list is bypassed and every category id
			// present in the statistics is used.
			return !includedCategoriesSubset.IsAllCategoriesSelected ?
				includedCategoriesSubset.IncludedCategories :
				_openedIncidentsByCategoriesStatistics.IncidentsForCategoryList.Select(category => category.DlpCategory.Id);
		}

		private void RecalculateQuarters()
		{
			// Rounds the largest row up to a multiple of 4 so the quarters are whole numbers. For
			// example, a max of 10 gives extraPart 2, maxRounded 12 and ticks 3, 6, 9, 12.
			var max = Categories.Any() ? Categories.Max(item => item.InProgressIncidentsCount + item.NewIncidentsCount) : 0;
			uint extraPart = (uint) (max % 4 == 0 ? 0 : 4 - max % 4);

			var maxRounded = (uint)(max + extraPart);
			// An empty collection or all-zero rows would give 0; forcing at least 4 yields ticks
			// 1, 2, 3, 4 instead.
			maxRounded = Math.Max(maxRounded, 4);

			FirstQuarter = maxRounded/4;
			SecondQuarter = 2*maxRounded/4;
			ThirdQuarter = 3*maxRounded/4;
			FourthQuarter = maxRounded;

			// The 0U seed keeps the sum unsigned; the total covers only the rows currently shown.
			TotalIncidentsNumber = Categories.Aggregate(0U,
				(accumulator, item) => accumulator + item.InProgressIncidentsCount + item.NewIncidentsCount);

			// The quarter and total properties have private setters with no notification of their
			// own, so this single call publishes them all.
			OnPropertiesChanged();
		}

		private void DoPickCategoriesToDisplay()
		{
			// The picker receives all categories from the statistics, the currently effective ids
			// and the "all" flag. Its callback persists the choice inside the configuration
			// modification and then rebuilds the rows from the stored list.
			_categoriesEntityRequester.PickCategories(
					(includedCategoriesList, isAllCategoriesSelected) =>
					{
						_configurationManager.Modify(
							(IDlpCategoriesIncludedInOpenIncidentsChartSubset includedCategoriesSubset) =>
							{
								includedCategoriesSubset.IncludedCategories.ReplaceContentWithRange(includedCategoriesList);
								includedCategoriesSubset.IsAllCategoriesSelected = isAllCategoriesSelected;
								RepopulateCategories(includedCategoriesSubset.IncludedCategories);
							});
					},
					OpenedIncidentsByCategoriesStatistics.IncidentsForCategoryList.Select(inc=>inc.DlpCategory).ToList(),
					GetIncludedCategories(), IsAllCategoriesSelected);
		}

		private IDlpOpenedIncidentsByCategoriesStatisticsSubset _openedIncidentsByCategoriesStatistics;

		private readonly IIncludedCategoriesPicker _categoriesEntityRequester;
		private readonly IConfigurationManager _configurationManager;
		private readonly IFormatProvider _formatProvider;
		private readonly IResourceProvider _resourceProvider;
	}
}
