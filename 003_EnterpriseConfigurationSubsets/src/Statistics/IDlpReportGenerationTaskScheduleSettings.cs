using Enterprise.Configuration.Subsets.Scheduling;

namespace Enterprise.Configuration.Subsets.Statistics
{
    /// <summary>
    /// Adds the time zone in which the schedule times are read.
    /// </summary>
    public interface IDlpReportGenerationTaskScheduleSettings : IReportGenerationTaskScheduleSettings
    {
        ITimeZoneInfoSubset ScheduleTimeZone { get; set; }
    }
}
