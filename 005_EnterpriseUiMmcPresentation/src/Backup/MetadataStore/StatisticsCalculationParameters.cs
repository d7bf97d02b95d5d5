using System.Collections.Generic;
using Enterprise.Backup.MetadataStore.MetadataFiltering;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// The fields to compute and the filter of the items they are computed over.
    /// </summary>
    public class StatisticsCalculationParameters
    {
        public StatisticsCalculationParameters(IEnumerable<StatisticsCalculationField> calculationFields, MetadataFilteringExpression filteringExpression)
        {
            CalculationFields = calculationFields;
            FilteringExpression = filteringExpression;
        }

        public IEnumerable<StatisticsCalculationField> CalculationFields { get; private set; }

        public MetadataFilteringExpression FilteringExpression { get; private set; }
    }
}
