/*
 * One row returned by IMetadataProvider.CalculateStatistics, serialized as a data contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// A row of computed statistics, a field each.
    /// </summary>
    [DataContract]
    public class StatisticsCalculationResult
    {
        public StatisticsCalculationResult(IEnumerable<StatisticsCalculationResultField> statisticsCalculationResultFields)
        {
            // The field sequence is kept as given. A lazy query runs only when the sequence is
            // serialized or read.
            StatisticsCalculationResultFields = statisticsCalculationResultFields;
        }

        [DataMember]
        public IEnumerable<StatisticsCalculationResultField> StatisticsCalculationResultFields { get; private set; }
    }
}
