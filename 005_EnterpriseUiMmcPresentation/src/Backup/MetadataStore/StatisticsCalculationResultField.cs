namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// The value computed for a statistics field; null when no item matched.
    /// </summary>
    public class StatisticsCalculationResultField
    {
        public StatisticsCalculationResultField(StatisticsCalculationField statisticsCalculationField, object result)
        {
            StatisticsCalculationField = statisticsCalculationField;
            Result = result;
        }

        public StatisticsCalculationField StatisticsCalculationField { get; private set; }

        public object Result { get; private set; }
    }
}
