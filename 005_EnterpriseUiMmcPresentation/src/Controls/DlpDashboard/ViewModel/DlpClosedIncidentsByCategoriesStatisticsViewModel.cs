/*
 * Totals closed incidents by closing reason (resolved, false positive, not an incident, closed by
 * other reason) over the categories the user includes, for a chart with percentages and a list of
 * category names. Setting ClosedIncidentsStatistics or Period runs Update. Update filters the
 * period's per-category statistics by the included category ids, sums each reason and derives
 * percentages. It then feeds the counts into the chart items and raises one change notification.
 * The category selection lives in configuration, so PickCategoriesCommand saves the picker's
 * result there and then recomputes. Update needs a non-null statistics subset and a Period of
 * Month or Week.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Dashboard;
using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Helpers;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
    public sealed class DlpClosedIncidentsByCategoriesStatisticsViewModel : ViewModelBase
    {
        private readonly IConfigurationManager _configurationManager;
        private readonly IIncludedCategoriesPicker _categoriesEntityRequester;
        private readonly IResourceProvider _resourceProvider;
        private readonly IFormatProvider _formatProvider;

        private IDlpClosedIncidentsByCategoriesStatisticsSubset _closedIncidentsByCategoriesStatistics;
        private StatisticsPeriod _period;
        /// <summary>
        /// The four chart items are kept as fields so Update can set their values directly,
        /// whatever their position in StatisticsItems.
        /// </summary>
        private readonly StatistcsItemViewModel _resolvedIssueStatistcsItem;
        private readonly StatistcsItemViewModel _falsePositiveStatistcsItem;
        private readonly StatistcsItemViewModel _notAnIncidentStatistcsItem;
        private readonly StatistcsItemViewModel _closedByOtherReasonStatistcsItem;

        public DlpClosedIncidentsByCategoriesStatisticsViewModel(IConfigurationManager configurationManager,
            IIncludedCategoriesPicker categoriesEntityRequester, IResourceProvider resourceProvider, IFormatProvider formatProvider)
        {
            _resolvedIssueStatistcsItem = new StatistcsItemViewModel(IncidentStatusFilterOperations.ResolvedIssue);
            _falsePositiveStatistcsItem = new StatistcsItemViewModel(IncidentStatusFilterOperations.FalsePositive);
            _notAnIncidentStatistcsItem = new StatistcsItemViewModel(IncidentStatusFilterOperations.NotAnIncident);
            _closedByOtherReasonStatistcsItem = new StatistcsItemViewModel(IncidentStatusFilterOperations.ClosedByOtherReason);

            _configurationManager = configurationManager;
            _categoriesEntityRequester = categoriesEntityRequester;
            _resourceProvider = resourceProvider;
            _formatProvider = formatProvider;

            PickCategoriesCommand = new CommandSkeleton(PickCategories);

            // The order here sets the display order, which is not the field order. Update assigns
            // values by field, not by index, so reordering this list is harmless.
            StatisticsItems = new ObservableCollection<StatistcsItemViewModel>
            {
                _closedByOtherReasonStatistcsItem, _falsePositiveStatistcsItem, _notAnIncidentStatistcsItem, _resolvedIssueStatistcsItem
            };
        }

        public IDlpClosedIncidentsByCategoriesStatisticsSubset ClosedIncidentsStatistics
        {
            get { return _closedIncidentsByCategoriesStatistics; }
            set
            {
                _closedIncidentsByCategoriesStatistics = value;
                // Each assignment recomputes everything immediately, so Period must already hold
                // Month or Week, or CurrentStatistics throws.
                Update();
            }
        }

        [UsedImplicitly]
        public UInt32 ResolvedCount { get; private set; }

        [UsedImplicitly]
        public UInt32 FalsePositiveCount { get; private set; }

        [UsedImplicitly]
        public UInt32 NotAnIncidentCount { get; private set; }

        [UsedImplicitly]
        public UInt32 ClosedByOtherReasonCount { get; private set; }

        [UsedImplicitly]
        public UInt32 TotalClosedCount { get; private set; }

        [UsedImplicitly]
        public ObservableCollection<StatistcsItemViewModel> StatisticsItems { get; private set; }

        [UsedImplicitly]
        public UInt32 ResolvedPercent { get; private set; }

        [UsedImplicitly]
        public UInt32 FalsePositivePercent { get; private set; }

        [UsedImplicitly]
        public UInt32 NotAnIncidentPercent { get; private set; }

        [UsedImplicitly]
        public UInt32 ClosedByOtherReasonPercent { get; private set; }

        [UsedImplicitly]
        public CommandSkeleton PickCategoriesCommand { get; private set; }

        [UsedImplicitly]
        public String SelectedCategories { get; private set; }

        public StatisticsPeriod Period
        {
            // The getter is private, so outside code can only change the period. Reading it
            // happens only inside this class.
            private get { return _period; }
            set
            {
                _period = value;
                Update();
            }
        }

        private IEnumerable<IDlpClosedIncidentsForCategoriesStatistics> CurrentStatistics
        {
            get
            {
                // Month selects the last-month figures and Week the last-week figures. Any other
                // enum value throws rather than showing empty data.
                switch (Period)
                {
                    case StatisticsPeriod.Month:
                        return ClosedIncidentsStatistics.LastMonthIncidentsForCategories;
                    case StatisticsPeriod.Week:
                        return ClosedIncidentsStatistics.LastWeekIncidentsForCategories;
                    default:
                        throw new InvalidEnumValueException(Period);
                }
            }
        }

        private Boolean IsAllCategoriesSelected
        {
            // The configuration is loaded on every read instead of being cached, so the value
            // reflects the latest Modify made in PickCategories.
            get { return _configurationManager.Load<IDlpCategoriesIncludedInClosedIncidentsChartSubset>().IsAllCategoriesSelected; }
        }

        private void Update()
        {
            IEnumerable<Guid> includedCategories = GetIncludedCategories();
            // When all categories are selected, the ids come from these same statistics, so every
            // entry passes. Otherwise only entries whose category id is in the saved list remain.
            List<IDlpClosedIncidentsForCategoriesStatistics> usedIncidentsByCategory =
                CurrentStatistics.Where(incidents => includedCategories.Contains(incidents.Category.Id)).ToList();

            ResolvedCount = (UInt32) usedIncidentsByCategory.Sum(categoryStatistics => categoryStatistics.ResolvedCount);
            FalsePositiveCount = (UInt32) usedIncidentsByCategory.Sum(categoryStatistics => categoryStatistics.FalsePositiveCount);
            NotAnIncidentCount = (UInt32) usedIncidentsByCategory.Sum(categoryStatistics => categoryStatistics.NotAnIncidentCount);
            ClosedByOtherReasonCount = (UInt32) usedIncidentsByCategory.Sum(categoryStatistics => categoryStatistics.ClosedByOtherReasonCount);
            // The total is the sum of the four counts, so each percentage below is a share of
            // exactly these reasons.
            TotalClosedCount = ResolvedCount + FalsePositiveCount + NotAnIncidentCount + ClosedByOtherReasonCount;

            ResolvedPercent = GetPercentFor(ResolvedCount);
            FalsePositivePercent = GetPercentFor(FalsePositiveCount);
            NotAnIncidentPercent = GetPercentFor(NotAnIncidentCount);
            ClosedByOtherReasonPercent = GetPercentFor(ClosedByOtherReasonCount);
            // Each percentage is rounded on its own, so the four may not add up to one hundred.
            // For example, counts 1, 1, 1, 0 give 33, 33, 33, 0, which totals 99. The helper's
            // results replace the rounded values.
            int[] values = StatisticsUtils.AdjustPercentagesToGiveExactlyOneHundredTotal(new[]
            {
                (int) ResolvedPercent, (int) FalsePositivePercent, (int) NotAnIncidentPercent, (int) ClosedByOtherReasonPercent
            });
            // The array elements are assigned to the setters in order. This order must match the
            // order in which the array was built above, or the percentages land on the wrong
            // reasons.
            values.GetMultiple(value => ResolvedPercent = (UInt32) value,
                value => FalsePositivePercent = (UInt32) value,
                value => NotAnIncidentPercent = (UInt32) value,
                value => ClosedByOtherReasonPercent = (UInt32) value);

            // The chart items receive the raw counts, not the percentages.
            _resolvedIssueStatistcsItem.Value = ResolvedCount;
            _closedByOtherReasonStatistcsItem.Value = ClosedByOtherReasonCount;
            _notAnIncidentStatistcsItem.Value = NotAnIncidentCount;
            _falsePositiveStatistcsItem.Value = FalsePositiveCount;

            SelectedCategories = BuildSelectedCategoriesString(usedIncidentsByCategory);

            // One notification is raised after every property is set, so bindings never see a
            // half-updated state.
            OnPropertiesChanged();
        }

        private String BuildSelectedCategoriesString(IEnumerable<IDlpClosedIncidentsForCategoriesStatistics> usedIncidentsByCategory)
        {
            // When all categories are selected, the localized all-categories text is shown instead
            // of a list of names.
            if (IsAllCategoriesSelected)
            {
                return _resourceProvider.GetString_DlpDashboard_AllCategoriesText();
            }
            // Only the names of categories that survived the filter are used, so a saved category
            // absent from this period does not appear. The names pass through CoerceItemsQuantity
            // with 10, and the results are joined one per line.
            String[] selectedCategoryNames =
                usedIncidentsByCategory.Select(incidentStat => incidentStat.Category.Name)
                    .CoerceItemsQuantity(_resourceProvider, _formatProvider, 10)
                    .ToArray();
            return String.Join(Environment.NewLine, selectedCategoryNames);
        }

        private UInt32 GetPercentFor(UInt32 count)
        {
            // A zero total yields 0, which avoids division by zero. Math.Round uses its default
            // midpoint rounding, so 1 of 40 gives 2.5 and rounds to 2, while 2 of 3 gives 66.67
            // and rounds to 67.
            return (UInt32) Math.Round(TotalClosedCount == 0 ? 0 : ((count*100.0d)/TotalClosedCount));
        }

        private IEnumerable<Guid> GetIncludedCategories()
        {
            IDlpCategoriesIncludedInClosedIncidentsChartSubset incidentsIncludedCategories = _configurationManager.Load<IDlpCategoriesIncludedInClosedIncidentsChartSubset>();
            // With all categories selected, the result is a lazy projection over the current
            // statistics. Otherwise it is the saved id list, which may contain ids matching no
            // entry in the current period.
            return incidentsIncludedCategories.IsAllCategoriesSelected
                ? CurrentStatistics.Select(category => category.Category.Id)
                : incidentsIncludedCategories.IncludedCategories;
        }

        private void PickCategories()
        {
            // The picker gets a callback, the categories present in the current period's
            // statistics, the currently included ids and the all-selected flag.
            _categoriesEntityRequester.PickCategories(
                (includedCategoriesList, isAllCategoriesSelected) =>
                {
                    _configurationManager.Modify<IDlpCategoriesIncludedInClosedIncidentsChartSubset>(
                        includedCategoriesSubset =>
                        {
                            // The list contents and the flag are changed together inside one
                            // Modify call. Update then re-reads both from configuration.
                            includedCategoriesSubset.IncludedCategories.ReplaceContentWithRange(includedCategoriesList);
                            includedCategoriesSubset.IsAllCategoriesSelected = isAllCategoriesSelected;
                        });
                    Update();
                }

                , CurrentStatistics.Select(inc => inc.Category), GetIncludedCategories(), IsAllCategoriesSelected);
        }
    }
}
