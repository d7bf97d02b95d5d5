using System.Collections.Generic;
using System.Runtime.Serialization;
using Enterprise.Backup.MetadataStore.MetadataFiltering;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// The fields to compute and the filter of the items they are computed over.
    /// </summary>
    [DataContract]
    public class StatisticsCalculationParameters
    {
        public StatisticsCalculationParameters(IEnumerable<StatisticsCalculationField> calculationFields, MetadataFilteringExpression filteringExpression)
        {
            CalculationFields = calculationFields;
            FilteringExpression = filteringExpression;
        }

        [DataMember]
        public IEnumerable<StatisticsCalculationField> CalculationFields { get; private set; }

        [DataMember]
        public MetadataFilteringExpression FilteringExpression { get; private set; }
    }
}
