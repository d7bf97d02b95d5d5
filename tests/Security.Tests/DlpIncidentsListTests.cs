/*
 * Checks that the incidents list asks the store for the right page, sort and filter, and that it
 * reports the counts shown beside the list. A fake store answers each count by the kind of filter
 * it is given, and it records every page request. The list reads pages from the store through
 * DlpIncidentsItemsSource, and the page navigator's page size and current page decide what it asks
 * for.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Enterprise.Backup.MetadataStore;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common.Logging.Reactive;
using Enterprise.Common.Ui;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Logging;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Xunit;
using static Security.Tests.DlpIncidentsFakes;

namespace Security.Tests
{
    /// <summary>
    /// The incidents list: a page of the store's incidents by the filter and sort applied, and the counts shown
    /// beside it.
    /// </summary>
    public sealed class DlpIncidentsListTests
    {
        [Fact]
        public void FilteringShowsThePageOfTheFilteredIncidentsSortedAsAskedWithTheCounts()
        {
            var store = new Store();
            // With a page size of 2, page 2 is zero-based page 1.
            var navigator = new PageNavigatorViewModel { ActualPageSize = 2 };
            var source = new DlpIncidentsItemsSource<IncidentViewModel, Incident>(store, metadata => new IncidentViewModel(metadata.MetadataId));
            var list = new DlpIncidentsAsyncPageableViewModel<IncidentViewModel, Incident>(navigator, source, source, source,
                new Executer(), new Executer(), new Executer(), new EmptyReactiveEventPublisher<AsyncPageableViewModelEvents>());
            var counts = new List<DlpIncidentCounts>();
            list.IncidentCountsChanged += counts.Add;
            var filter = new BinaryPredicate("PolicyName", BinaryPredicateTypes.Equals, "Cards");

            // Sort and filter are set before the page change, so the last request carries all
            // three settings.
            list.Sort("PolicyName", ListSortDirection.Descending);
            list.Filter(filter);
            navigator.CurrentPage = 2;

            // Only the last request matters, since each setting may trigger a read of its own.
            var criteria = store.Criteria.Last();
            Assert.Equal((1, 2, filter), (criteria.ZeroBasedPageNumber, criteria.PageSize, criteria.FilteringCriteria));
            var sorting = Assert.Single(criteria.SortingRule);
            Assert.Equal(("PolicyName", ListSortDirection.Descending), (sorting.FieldName, sorting.SortDirection));
            // The store returns three items, but only two are shown, which matches the page size
            // of 2.
            Assert.Equal(new[] { 11, 12 }, list.VisibleItemsCollection.Select(item => item.MetadataId));
            // Total 10 comes from the everything filter, opened 4 from the OR of statuses,
            // filtered 3 from the filter that was applied, and the max id 12 from the statistics
            // call.
            Assert.Equal((10u, 4u, 3u, 12u), (counts.Last().TotalIncidents, counts.Last().OpenedIncidents, counts.Last().FilteredIncidents, counts.Last().MaxIncidentId));
            // The navigator's item count is the filtered count of 3, not the total of 10.
            Assert.Equal(3, navigator.ItemCount);
        }

        internal sealed class IncidentViewModel : DlpIncidentViewModelBase<Incident>
        {
            public IncidentViewModel(int metadataId)
                : base(new Incident(), new DlpIncidentViewModelArguments(metadataId, null, null, null, null, null, null, null))
            {
            }
        }

        /// <summary>
        /// Ten incidents, four of them open, three matching any other filter; a page is the incidents 11 to 13.
        /// </summary>
        private sealed class Store : IMetadataProvider
        {
            public List<MetadataProvidingCriteria> Criteria { get; } = new List<MetadataProvidingCriteria>();

            /// <summary>
            /// The counts are chosen by the expression's kind: everything gives 10, an OR
            /// expression gives 4, and anything else gives 3.
            /// </summary>
            public uint GetMetadataCount(MetadataFilteringExpression filteringExpression) =>
                filteringExpression is EverythingMatchExpression ? 10u : filteringExpression is OrAggregatedExpression ? 4u : 3u;

            public uint GetMetadataStatistics(StatisticsCalculationField calculationField, MetadataFilteringExpression filteringExpression) => 12u;

            public MetadataProvidingResult GetMetadata(MetadataProvidingCriteria criteria)
            {
                Criteria.Add(criteria);
                // The same three items come back whatever page is asked for.
                return new MetadataProvidingResult(new[] { 11, 12, 13 }.Select(id => new Metadata { MetadataId = id }));
            }

            public IEnumerable<Metadata> EnumerateMetadata(MetadataFilteringExpression filteringExpression) => throw new NotSupportedException();

            public IEnumerable<StatisticsCalculationResult> CalculateStatistics(StatisticsCalculationParameters parameters) => throw new NotSupportedException();
        }
    }
}
