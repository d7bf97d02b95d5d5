namespace Enterprise.Configuration.Subsets.Scheduling
{
    /// <summary>
    /// Runs once every PeriodOfDaysScheduleLength days, at the time of day set by the base schedule.
    /// </summary>
    public interface IPeriodOfDaysSchedule : IDayTimeDefinedSchedule
    {
        int PeriodOfDaysScheduleLength { get; set; }
    }
}
