namespace Enterprise.Scheduling.Remote
{
    /// <summary>
    /// The state of a scheduler's task, as a remote caller reads it.
    /// </summary>
    public enum TaskState
    {
    }
}
