/*
 * A WCF service contract over the metadata store, with operations to enumerate, count, fetch by
 * criteria and compute statistics. Filters travel as MetadataFilteringExpression trees built from
 * nodes such as AndAggregatedExpression and BinaryPredicate. Each node type must therefore be
 * serializable by the data-contract serializer.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Enterprise.Backup.MetadataStore.MetadataFiltering;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// The store of the items' metadata (the DLP incidents), read by filter.
    /// </summary>
    [ServiceContract]
    public interface IMetadataProvider
    {
        [OperationContract]
        IEnumerable<Metadata> EnumerateMetadata(MetadataFilteringExpression filteringExpression);

        [OperationContract]
        uint GetMetadataCount(MetadataFilteringExpression filteringExpression);

        [OperationContract]
        IEnumerable<StatisticsCalculationResult> CalculateStatistics(StatisticsCalculationParameters parameters);

        [OperationContract]
        uint GetMetadataStatistics(StatisticsCalculationField calculationField, MetadataFilteringExpression filteringExpression);

        [OperationContract]
        MetadataProvidingResult GetMetadata(MetadataProvidingCriteria criteria);
    }
}
