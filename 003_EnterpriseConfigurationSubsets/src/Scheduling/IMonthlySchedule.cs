namespace Enterprise.Configuration.Subsets.Scheduling
{
    /// <summary>
    /// Runs once a month on DayOfMonth, at the time of day set by the base schedule.
    /// </summary>
    public interface IMonthlySchedule : IDayTimeDefinedSchedule
    {
        int DayOfMonth { get; set; }
    }
}
