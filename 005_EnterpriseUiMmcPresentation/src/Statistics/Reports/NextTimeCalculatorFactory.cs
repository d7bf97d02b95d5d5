using System;
using Enterprise.Common;
using Enterprise.Common.Scheduling.NextTimeCalculators;
using Enterprise.Configuration.Subsets.Scheduling;
using Enterprise.Configuration.Subsets.Statistics;

namespace Enterprise.Statistics.Reports
{
    /// <summary>
    /// Gives the calculator of a report task's next start from the schedule type in force.
    /// </summary>
    public sealed class NextTimeCalculatorFactory
    {
        private readonly ICurrentTimeProvider _currentTimeProvider;

        public NextTimeCalculatorFactory(ICurrentTimeProvider currentTimeProvider)
        {
            _currentTimeProvider = currentTimeProvider;
        }

        /// <summary>
        /// Null for a disabled task, which has no next start. A period of days is counted from the day the schedule
        /// was last saved.
        /// </summary>
        public INextTimeCalculator CreateNextTimeCalculator(IDlpReportGenerationTaskScheduleSettings scheduleSettings, bool isEnabled)
        {
            if (!isEnabled)
            {
                return null;
            }

            switch (scheduleSettings.ScheduleType)
            {
                case ReportGenerationTaskScheduleType.Weekly:
                    return new WeeklyNextTimeCalculator(scheduleSettings.WeeklySchedule.SpecifiedDaysOfWeek, GetTimeOfDay(scheduleSettings.WeeklySchedule));
                case ReportGenerationTaskScheduleType.PeriodOfDaysScheduleSet:
                    return new PeriodOfDaysNextTimeCalculator(_currentTimeProvider.ToLocalTime(scheduleSettings.ModificationTime),
                        scheduleSettings.PeriodOfDaysSchedule.PeriodOfDaysScheduleLength, GetTimeOfDay(scheduleSettings.PeriodOfDaysSchedule));
                case ReportGenerationTaskScheduleType.Monthly:
                    return new MonthlyNextTimeCalculator(scheduleSettings.MonthlySchedule.DayOfMonth, GetTimeOfDay(scheduleSettings.MonthlySchedule));
                default:
                    throw new InvalidEnumValueException(scheduleSettings.ScheduleType);
            }
        }

        private static TimeSpan GetTimeOfDay(IDayTimeDefinedSchedule schedule)
        {
            return new TimeSpan(schedule.Hour, schedule.Minute, 0);
        }
    }
}
