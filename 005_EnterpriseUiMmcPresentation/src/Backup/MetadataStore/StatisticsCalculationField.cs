namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// A field of the items and the function to compute over it.
    /// </summary>
    public class StatisticsCalculationField
    {
        public StatisticsCalculationField(string fieldName, StatisticsFunctions statisticsFunction)
        {
            FieldName = fieldName;
            StatisticsFunction = statisticsFunction;
        }

        public string FieldName { get; private set; }

        public StatisticsFunctions StatisticsFunction { get; private set; }
    }
}
