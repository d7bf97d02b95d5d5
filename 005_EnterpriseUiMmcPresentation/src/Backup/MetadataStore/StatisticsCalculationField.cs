using System.Runtime.Serialization;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// A field of the items and the function to compute over it.
    /// </summary>
    [DataContract]
    public class StatisticsCalculationField
    {
        public StatisticsCalculationField(string fieldName, StatisticsFunctions statisticsFunction)
        {
            FieldName = fieldName;
            StatisticsFunction = statisticsFunction;
        }

        [DataMember]
        public string FieldName { get; private set; }

        [DataMember]
        public StatisticsFunctions StatisticsFunction { get; private set; }
    }
}
