using Enterprise.Configuration.Subsets.Scheduling;

namespace Enterprise.Configuration.Subsets.Statistics
{
    /// <summary>
    /// When a report generation task runs: the schedule type in force, and the settings of each schedule.
    /// </summary>
    public interface IReportGenerationTaskScheduleSettings
    {
        ReportGenerationTaskScheduleType ScheduleType { get; set; }

        IWeeklySchedule WeeklySchedule { get; set; }

        IPeriodOfDaysSchedule PeriodOfDaysSchedule { get; set; }

        IMonthlySchedule MonthlySchedule { get; set; }
    }
}
