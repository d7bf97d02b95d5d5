using System.Runtime.Serialization;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// The value computed for a statistics field; null when no item matched.
    /// </summary>
    [DataContract]
    public class StatisticsCalculationResultField
    {
        public StatisticsCalculationResultField(StatisticsCalculationField statisticsCalculationField, object result)
        {
            StatisticsCalculationField = statisticsCalculationField;
            Result = result;
        }

        [DataMember]
        public StatisticsCalculationField StatisticsCalculationField { get; private set; }

        [DataMember]
        public object Result { get; private set; }
    }
}
