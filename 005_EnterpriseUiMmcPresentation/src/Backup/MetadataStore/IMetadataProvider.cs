using System.Collections.Generic;
using Enterprise.Backup.MetadataStore.MetadataFiltering;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// The store of the items' metadata (the DLP incidents), read by filter.
    /// </summary>
    public interface IMetadataProvider
    {
        IEnumerable<Metadata> EnumerateMetadata(MetadataFilteringExpression filteringExpression);

        uint GetMetadataCount(MetadataFilteringExpression filteringExpression);

        IEnumerable<StatisticsCalculationResult> CalculateStatistics(StatisticsCalculationParameters parameters);

        uint GetMetadataStatistics(StatisticsCalculationField calculationField, MetadataFilteringExpression filteringExpression);

        MetadataProvidingResult GetMetadata(MetadataProvidingCriteria criteria);
    }
}
