namespace Enterprise.Scheduling.Managing.TaskFactories
{
    /// <summary>
    /// What the scheduler needs to make a task.
    /// </summary>
    public abstract class TaskDescription
    {
    }
}
