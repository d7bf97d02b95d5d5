/*
 * Recurrence choices for statistics schedules, numbered 0 to 2 in declared order.
 */
namespace Enterprise.Configuration.Subsets.Statistics
{
    public enum StatisticsScheduleType
    {
        Daily,
        Weekly,
        Monthly
    }
}
