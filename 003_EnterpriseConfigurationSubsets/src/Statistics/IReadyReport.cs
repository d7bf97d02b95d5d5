/*
 * A generated report, with the start and end of the period it covers.
 */
namespace Enterprise.Configuration.Subsets.Statistics
{
    public interface IReadyReport : IReport
    {
        IAdvancedDateTime ReportPeriodBeginning { get; set; }
        IAdvancedDateTime ReportPeriodEnding { get; set; }
    }
}
