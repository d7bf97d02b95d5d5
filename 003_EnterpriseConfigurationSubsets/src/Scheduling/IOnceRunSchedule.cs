/*
 * A one-time schedule: a schedule defined by day and time, plus the date on which it runs.
 */
using System;

namespace Enterprise.Configuration.Subsets.Scheduling
{
    public interface IOnceRunSchedule : IDayTimeDefinedSchedule
    {
        DateTime RunDate { get; set; }
    }
}
