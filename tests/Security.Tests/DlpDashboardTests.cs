/*
 * Tests the DLP dashboard view models: the closed-incident statistics over the categories chosen
 * for the chart, the danger level of the share of high-priority open incidents, and the dialog
 * that picks the chart's categories. Each closed-statistics test builds its view model through
 * CreateClosedIncidents, which hands it a configuration manager holding one ChartSubset and a
 * resource provider that supplies the all-categories text. The nested classes are settable
 * implementations of the configuration interfaces, so a test fills in only the counts and flags it
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Dashboard;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel;
using Xunit;
using static Security.Tests.DlpTestEntities;

namespace Security.Tests
{
    /// <summary>
    /// The DLP dashboard: the closed incidents by reason over the chosen categories, and the dialog that chooses the
    /// categories.
    /// </summary>
    public sealed class DlpDashboardTests
    {
        /// <summary>
        /// The categories come from DlpTestEntities; the tests use their Id and caption, and their
        /// order in the arrays below sets the order the picker shows.
        /// </summary>
        private static readonly Category Keywords = new Category("Keywords");
        private static readonly Category Cards = new Category("Cards");
        private static readonly Category Passports = new Category("Passports");

        [Fact]
        public void ClosedIncidentPercentagesAreSharesOfTheChosenCategoriesAndTotalOneHundred()
        {
            // Only Keywords and Cards are chosen, so the five Passports incidents closed by
            // another reason must not be counted: 1 resolved plus 1 false positive plus 1 not an
            // incident gives 3.
            var chart = new ChartSubset { IsAllCategoriesSelected = false, IncludedCategories = new List<Guid> { Keywords.Id, Cards.Id } };
            var statistics = CreateClosedIncidents(chart,
                new Closed(Keywords) { ResolvedCount = 1 },
                new Closed(Cards) { FalsePositiveCount = 1, NotAnIncidentCount = 1 },
                new Closed(Passports) { ClosedByOtherReasonCount = 5 });

            Assert.Equal(3U, statistics.TotalClosedCount);
            Assert.Equal(0U, statistics.ClosedByOtherReasonCount);
            // The four shares are taken in a fixed order so they can be summed and compared.
            var percentages = new[] { statistics.ResolvedPercent, statistics.FalsePositivePercent, statistics.NotAnIncidentPercent, statistics.ClosedByOtherReasonPercent };
            // Each share of 3 is a third, so rounding alone gives 33 + 33 + 33 + 0 = 99; the sum
            // must still be exactly 100.
            Assert.Equal(100U, percentages.Aggregate(0U, (sum, percent) => sum + percent));
            // The remaining point goes to one share as 34, and which one is left open: dropping
            // the 34 must leave two 33s and the 0 of the empty reason, in order.
            Assert.Equal(new[] { 33U, 33U, 0U }, percentages.Where(percent => percent != 34U));
            // Chosen categories are listed by caption, one per line, in the chart's order.
            Assert.Equal("Keywords" + Environment.NewLine + "Cards", statistics.SelectedCategories);
        }

        [Fact]
        public void AllCategoriesChosenCountsEveryCategoryAndNoClosedIncidentsGiveNoShares()
        {
            // With every category chosen, the empty included list is ignored and Passports counts
            // too.
            var chart = new ChartSubset { IsAllCategoriesSelected = true, IncludedCategories = new List<Guid>() };
            var statistics = CreateClosedIncidents(chart,
                new Closed(Keywords) { ResolvedCount = 1 },
                new Closed(Passports) { ClosedByOtherReasonCount = 3 });

            // 1 resolved plus 3 closed by another reason gives 4, so the shares are 1/4 = 25 and
            // 3/4 = 75.
            Assert.Equal(4U, statistics.TotalClosedCount);
            Assert.Equal(25U, statistics.ResolvedPercent);
            Assert.Equal(75U, statistics.ClosedByOtherReasonPercent);
            Assert.Equal("All categories", statistics.SelectedCategories);

            // A category with every count at zero, so the total is 0; each share must come out as
            // 0.
            var empty = CreateClosedIncidents(chart, new Closed(Keywords));

            Assert.Equal(0U, empty.TotalClosedCount);
            Assert.Equal(new[] { 0U, 0U, 0U, 0U },
                new[] { empty.ResolvedPercent, empty.FalsePositivePercent, empty.NotAnIncidentPercent, empty.ClosedByOtherReasonPercent });
        }

        /// <summary>
        /// Bands of the high-priority share: below 25 is green, 25 to 49 yellow, 50 to 99 red, and
        /// 100 black.
        /// </summary>
        [Theory]
        [InlineData(0U, OpenedHighPriorityIncidentsRatioDangerLevel.Green)]
        [InlineData(24U, OpenedHighPriorityIncidentsRatioDangerLevel.Green)]
        [InlineData(25U, OpenedHighPriorityIncidentsRatioDangerLevel.Yellow)]
        [InlineData(49U, OpenedHighPriorityIncidentsRatioDangerLevel.Yellow)]
        [InlineData(50U, OpenedHighPriorityIncidentsRatioDangerLevel.Red)]
        [InlineData(99U, OpenedHighPriorityIncidentsRatioDangerLevel.Red)]
        [InlineData(100U, OpenedHighPriorityIncidentsRatioDangerLevel.Black)]
        public void TheShareOfHighPriorityOpenIncidentsGivesTheDangerLevel(uint percentage, OpenedHighPriorityIncidentsRatioDangerLevel level)
        {
            // Only the percentage is set; the other counts and TopViolators stay at their
            // defaults.
            var statistics = new OpenedIncidentsStatisticsViewModel
            {
                OpenedIncidentsStatistics = new OpenedSubset { HighPriorityIncidentsPercentage = percentage }
            };

            Assert.Equal(level, statistics.HighPriorityIncidentsRatioDangerLevel);
        }

        [Fact]
        public void ThePickerKeepsOnlyKnownCategoriesAndFollowsEachCheck()
        {
            // An id that matches none of the given categories.
            var unknown = Guid.NewGuid();
            var picker = new DlpDashboardPickCategoriesViewModel(new IDlpCategory[] { Keywords, Cards, Passports },
                new[] { Cards.Id, unknown }, true);

            // The unknown id is dropped from the included list, and only Cards remains.
            Assert.Equal(new[] { Cards.Id }, picker.IncludedCategories);
            Assert.Equal(new[] { false, true, false }, picker.Categories.Items.Select(item => item.IsChecked));
            Assert.Equal(new[] { "Keywords", "Cards", "Passports" }, picker.Categories.Items.Select(item => item.Caption));
            // The all-categories flag keeps the value passed to the constructor even though only
            // one category is checked.
            Assert.True(picker.IsAllCategoriesSelected);

            // Checking Keywords and unchecking Cards must update the included list and clear the
            // all-categories flag.
            picker.Categories.Items.First().IsChecked = true;
            picker.Categories.Items.ElementAt(1).IsChecked = false;

            Assert.Equal(new[] { Keywords.Id }, picker.IncludedCategories);
            Assert.False(picker.IsAllCategoriesSelected);
        }

        [Fact]
        public void SelectingAllChecksEveryCategoryAndUnselectingAllClearsThem()
        {
            // The picker starts with only Cards checked and the all-categories flag off.
            var picker = new DlpDashboardPickCategoriesViewModel(new IDlpCategory[] { Keywords, Cards, Passports },
                new[] { Cards.Id }, false);

            ((ICommand)picker.SelectAllCategoriesCommand).Execute(true);

            Assert.True(picker.IsAllCategoriesSelected);
            Assert.All(picker.Categories.Items, item => Assert.True(item.IsChecked));
            // Only the contents are asserted, not their order, so both sides are sorted.
            Assert.Equal(new[] { Cards.Id, Keywords.Id, Passports.Id }.OrderBy(id => id), picker.IncludedCategories.OrderBy(id => id));

            ((ICommand)picker.SelectAllCategoriesCommand).Execute(false);

            // Running the command with false unchecks everything, so no category is included.
            Assert.False(picker.IsAllCategoriesSelected);
            Assert.Empty(picker.IncludedCategories);
        }

        /// <summary>
        /// Only the last-month list gets data; the last-week list is empty, so every figure a test
        /// asserts comes from the last-month list. The invariant culture keeps any number
        /// formatting the same on every machine.
        /// </summary>
        private static DlpClosedIncidentsByCategoriesStatisticsViewModel CreateClosedIncidents(ChartSubset chart, params Closed[] lastMonth)
        {
            var statistics = new DlpClosedIncidentsByCategoriesStatisticsViewModel(new ConfigurationManager(chart), null,
                new Strings(), CultureInfo.InvariantCulture);
            statistics.ClosedIncidentsStatistics = new ClosedSubset
            {
                LastMonthIncidentsForCategories = lastMonth.Cast<IDlpClosedIncidentsForCategoriesStatistics>().ToList(),
                LastWeekIncidentsForCategories = new List<IDlpClosedIncidentsForCategoriesStatistics>(),
            };
            return statistics;
        }

        /// <summary>
        /// Per-category closed counts by reason; each count starts at zero, so a test sets only the
        /// reasons it needs.
        /// </summary>
        private sealed class Closed : IDlpClosedIncidentsForCategoriesStatistics
        {
            public Closed(IDlpCategory category)
            {
                Category = category;
            }

            public IDlpCategory Category { get; set; }
            public uint ResolvedCount { get; set; }
            public uint FalsePositiveCount { get; set; }
            public uint NotAnIncidentCount { get; set; }
            public uint ClosedByOtherReasonCount { get; set; }
        }

        private sealed class ClosedSubset : IDlpClosedIncidentsByCategoriesStatisticsSubset
        {
            public IList<IDlpClosedIncidentsForCategoriesStatistics> LastWeekIncidentsForCategories { get; set; }
            public IList<IDlpClosedIncidentsForCategoriesStatistics> LastMonthIncidentsForCategories { get; set; }
        }

        private sealed class ChartSubset : IDlpCategoriesIncludedInClosedIncidentsChartSubset
        {
            public IList<Guid> IncludedCategories { get; set; }
            public bool IsAllCategoriesSelected { get; set; }
        }

        /// <summary>
        /// Returns the test's ChartSubset for every load. The assert in Load fails the test if the
        /// view model asks for any other subset, and Save throws, so any write also fails the test.
        /// </summary>
        private sealed class ConfigurationManager : IConfigurationManager
        {
            private readonly ChartSubset _chart;

            public ConfigurationManager(ChartSubset chart)
            {
                _chart = chart;
            }

            public object Load(Type subsetInterface)
            {
                Assert.Equal(typeof(IDlpCategoriesIncludedInClosedIncidentsChartSubset), subsetInterface);
                return _chart;
            }

            public void Save(object subset)
            {
                throw new InvalidOperationException("The statistics are only read.");
            }
        }

        private sealed class OpenedSubset : IDlpOpenedIncidentsStatisticsSubset
        {
            public uint ViolatorsCount { get; set; }
            public uint NewIncidentsCount { get; set; }
            public uint InProgressIncidentsCount { get; set; }
            public uint HighPriorityIncidentsPercentage { get; set; }
            public IList<IUserIncidentsCountStatistics> TopViolators { get; set; }
        }

        private sealed class Strings : IResourceProvider
        {
            public string GetString(string name)
            {
                return name == "DlpDashboard_AllCategoriesText" ? "All categories" : name;
            }
        }
    }
}
