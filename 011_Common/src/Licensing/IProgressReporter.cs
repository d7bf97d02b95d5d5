namespace Enterprise.Scheduling.Remote
{
    /// <summary>
    /// A task that reports its progress to the remote task manager.
    /// </summary>
    public interface IProgressReporter
    {
        object ReportProgress();
    }
}
