using System;
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Scheduling
{
    /// <summary>
    /// Runs on the given days of the week, at the time of day set by the base schedule.
    /// </summary>
    public interface IWeeklySchedule : IDayTimeDefinedSchedule
    {
        IList<DayOfWeek> SpecifiedDaysOfWeek { get; set; }
    }
}
