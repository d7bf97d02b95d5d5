using Enterprise.Common.Localizing;

namespace Enterprise.Configuration.Subsets.Statistics
{
    /// <summary>
    /// Which of a report task's schedules is in force.
    /// </summary>
    public enum ReportGenerationTaskScheduleType
    {
        [LocalizationId("Reports_ScheduleTypeWeekly")]
        Weekly,

        [LocalizationId("Reports_ScheduleTypePeriodOfDays")]
        PeriodOfDaysScheduleSet,

        [LocalizationId("Reports_ScheduleTypeMonthly")]
        Monthly
    }
}
