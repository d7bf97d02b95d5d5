namespace Enterprise.Configuration.Subsets.Statistics
{
    /// <summary>
    /// When a report generation task runs.
    /// </summary>
    public interface IReportGenerationTaskScheduleSettings
    {
    }
}
