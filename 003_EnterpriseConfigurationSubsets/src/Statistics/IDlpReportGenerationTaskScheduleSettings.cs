using System;
using Enterprise.Configuration.Subsets.Scheduling;

namespace Enterprise.Configuration.Subsets.Statistics
{
    /// <summary>
    /// Adds the time zone in which the schedule times are read, and the time (UTC) the schedule was last saved.
    /// </summary>
    public interface IDlpReportGenerationTaskScheduleSettings : IReportGenerationTaskScheduleSettings
    {
        ITimeZoneInfoSubset ScheduleTimeZone { get; set; }

        DateTime ModificationTime { get; set; }
    }
}
