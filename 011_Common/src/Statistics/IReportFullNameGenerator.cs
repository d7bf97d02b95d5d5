/*
 * Builds a report's full name from its ReportType alone.
 */
using global::Configuration.SecurityForExchange.Statistics;

namespace Common.Statistics
{
    public interface IReportFullNameGenerator
    {
        string GenerateReportFullName(ReportType reportType);
    }
}
