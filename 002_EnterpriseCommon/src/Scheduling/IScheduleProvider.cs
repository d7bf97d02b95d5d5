namespace Enterprise.Common.Scheduling
{
    /// <summary>
    /// Gives the schedule of a task.
    /// </summary>
    public interface IScheduleProvider
    {
    }
}
