/*
 * Tests the DLP incident list's filter view models and the metadata filtering expressions they
 * build. A status criterion becomes one Status equality or an Or of several. The filters panel
 * joins its criteria with And and raises FiltersApplied when they are applied. A detection-time
 * criterion is widened to whole local days and turned into UTC bounds. A fixed clock with a
 * three-hour UTC offset makes these bounds the same on every machine. StatusesOf and Utc turn the
 * built expressions back into values the test data can be compared with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters;
using Xunit;
using static Security.Tests.DlpIncidentsFakes;

namespace Security.Tests
{
    /// <summary>
    /// The incidents list's filters: the statuses a status criterion picks, the criteria joined into the list's
    /// filter, and the whole local days of a detection time criterion.
    /// </summary>
    public sealed class DlpIncidentFiltersTests
    {
        /// <summary>
        /// Local times in the test data are converted to UTC by subtracting this offset, both here
        /// and in Utc.
        /// </summary>
        private static readonly TimeSpan UtcOffset = TimeSpan.FromHours(3);
        private static readonly FixedClock Clock = new FixedClock(new DateTime(2013, 3, 1, 0, 0, 0, DateTimeKind.Utc), UtcOffset);

        /// <summary>
        /// Grouped criteria expand to several statuses and the rest to one. The order of the
        /// statuses is asserted too; NotAnIncident maps to InvalidIncident and ClosedByOtherReason
        /// to Closed.
        /// </summary>
        [Theory]
        [InlineData(IncidentStatusFilterOperations.Opened, new[] { DlpIncidentStatus.New, DlpIncidentStatus.InProgress })]
        [InlineData(IncidentStatusFilterOperations.Closed, new[] { DlpIncidentStatus.FalsePositive, DlpIncidentStatus.InvalidIncident, DlpIncidentStatus.Resolved, DlpIncidentStatus.Closed })]
        [InlineData(IncidentStatusFilterOperations.New, new[] { DlpIncidentStatus.New })]
        [InlineData(IncidentStatusFilterOperations.InProgress, new[] { DlpIncidentStatus.InProgress })]
        [InlineData(IncidentStatusFilterOperations.ResolvedIssue, new[] { DlpIncidentStatus.Resolved })]
        [InlineData(IncidentStatusFilterOperations.FalsePositive, new[] { DlpIncidentStatus.FalsePositive })]
        [InlineData(IncidentStatusFilterOperations.NotAnIncident, new[] { DlpIncidentStatus.InvalidIncident })]
        [InlineData(IncidentStatusFilterOperations.ClosedByOtherReason, new[] { DlpIncidentStatus.Closed })]
        public void EveryStatusCriterionPicksItsStatuses(IncidentStatusFilterOperations operation, DlpIncidentStatus[] statuses)
        {
            var criterion = new IncidentStatusFilterExpressionViewModel { FieldName = "Status", Value = operation };

            Assert.Equal(statuses, StatusesOf(criterion.CreateFilteringExpression()));
        }

        [Fact]
        public void TheListMatchesEverythingUntilCriteriaAreAddedThenAllOfThemAtOnce()
        {
            var filters = new FiltersViewModel(new RenviliaIncidentFilterExpressionFactory(ResourceProvider.Default, Clock), new NoSavedFilters());
            var applied = new List<MetadataFilteringExpression>();
            filters.FiltersApplied += applied.Add;

            // With no criteria the list matches every incident.
            Assert.IsType<EverythingMatchExpression>(filters.CreateFilteringExpression());
            filters.AddFilterCommand.Execute(null);
            filters.AddFilterCommand.Execute(null);
            filters.FilterItems[1].SelectedFilter = filters.FilterItems[1].FilterNames.Single(descriptor => descriptor.FieldName == "PolicyName");
            ((TextFilterExpressionViewModel)filters.FilterItems[1].ExpressionViewModel).Value = "Cards";
            filters.ApplyFiltersCommand.Execute(null);

            // Applying must raise FiltersApplied exactly once, with an And of the criteria in the
            // order they were added.
            var all = Assert.IsType<AndAggregatedExpression>(Assert.Single(applied));
            Assert.Equal(DlpIncidentStatusExtensions.Opened, StatusesOf(all.Expressions[0]));
            var policy = Assert.IsType<BinaryPredicate>(all.Expressions[1]);
            Assert.Equal(("PolicyName", BinaryPredicateTypes.Equals, (object)"Cards"), (policy.FieldName, policy.PredicateType, policy.Value));
        }

        /// <summary>
        /// Range yields both bounds, Before only an upper bound at the end of Value's local day,
        /// and After only a lower bound at its start. Example: From at 15:00 local widens to 00:00
        /// of that day, which is 21:00 UTC on the day before.
        /// </summary>
        [Theory]
        [InlineData(DateTimeFilterOperations.Range, "2013-02-01T00:00:00", "2013-02-28T23:59:59.9999999")]
        [InlineData(DateTimeFilterOperations.Before, null, "2013-02-28T23:59:59.9999999")]
        [InlineData(DateTimeFilterOperations.After, "2013-02-28T00:00:00", null)]
        public void ADetectionTimeCriterionTakesWholeLocalDays(DateTimeFilterOperations operation, string fromLocal, string toLocal)
        {
            var criterion = new DateTimeFilterExpressionViewModel(Clock)
            {
                FieldName = "DetectionTimeUtc", Operations = operation,
                From = new DateTime(2013, 2, 1, 15, 0, 0), To = new DateTime(2013, 2, 28, 9, 0, 0), Value = new DateTime(2013, 2, 28, 9, 0, 0)
            };

            var expression = criterion.CreateFilteringExpression();

            // A range is an And of two comparisons, and a one-sided criterion is a single
            // comparison; both are read as a list of bounds.
            var bounds = (expression as AndAggregatedExpression)?.Expressions.Cast<BinaryPredicate>() ?? new[] { (BinaryPredicate)expression };
            // A missing bound yields default(DateTime) from SingleOrDefault, which matches
            // Utc(null).
            Assert.Equal(Utc(fromLocal), bounds.Where(bound => bound.PredicateType == BinaryPredicateTypes.GreaterOrEquals).Select(bound => (DateTime)bound.Value).SingleOrDefault());
            Assert.Equal(Utc(toLocal), bounds.Where(bound => bound.PredicateType == BinaryPredicateTypes.LessOrEquals).Select(bound => (DateTime)bound.Value).SingleOrDefault());
        }

        private static DateTime Utc(string local)
        {
            // Parses the local time, subtracts the fixed offset and marks the result as UTC; null
            // stands for no bound.
            return local == null ? default(DateTime) : DateTime.SpecifyKind(DateTime.Parse(local) - UtcOffset, DateTimeKind.Utc);
        }

        private static DlpIncidentStatus[] StatusesOf(MetadataFilteringExpression expression)
        {
            // Accepts either an Or of equalities or a single equality, and every part must compare
            // Status for equality.
            var predicates = expression is OrAggregatedExpression any ? any.Expressions.Cast<BinaryPredicate>() : new[] { (BinaryPredicate)expression };
            Assert.All(predicates, predicate => Assert.Equal(("Status", BinaryPredicateTypes.Equals), (predicate.FieldName, predicate.PredicateType)));
            return predicates.Select(predicate => (DlpIncidentStatus)predicate.Value).ToArray();
        }
    }
}
