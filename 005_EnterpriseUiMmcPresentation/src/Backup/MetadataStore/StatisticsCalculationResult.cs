using System.Collections.Generic;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// A row of computed statistics, a field each.
    /// </summary>
    public class StatisticsCalculationResult
    {
        public StatisticsCalculationResult(IEnumerable<StatisticsCalculationResultField> statisticsCalculationResultFields)
        {
            StatisticsCalculationResultFields = statisticsCalculationResultFields;
        }

        public IEnumerable<StatisticsCalculationResultField> StatisticsCalculationResultFields { get; private set; }
    }
}
