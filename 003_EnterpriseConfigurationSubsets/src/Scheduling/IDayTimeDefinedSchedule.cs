namespace Enterprise.Configuration.Subsets.Scheduling
{
    /// <summary>
    /// A schedule that runs at a time of day.
    /// </summary>
    public interface IDayTimeDefinedSchedule
    {
        int Hour { get; set; }
        int Minute { get; set; }
    }
}
