/*
 * Maps report types to localized names for the detailed incidents, users statistics, KPI and
 * policies statistics reports.
 */
using System.Collections.Generic;

using Enterprise.Common.Localizing;

namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public sealed class DlpReportTypeLocalizer : EnumLocalizer<DlpReportType>
    {
        /// <summary>
        /// Builds a new four-entry dictionary on every call. Report types missing from it get no
        /// localized name, and a repeated key makes the initializer throw ArgumentException.
        /// </summary>
        public override IDictionary<DlpReportType, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
        {
            return new Dictionary<DlpReportType, string>
            {
                {DlpReportType.DetailedIncidentsReport, resourceProvider.GetString_DlpReports_DetailedIncidentReport()},
                {DlpReportType.UsersStatisticsReport, resourceProvider.GetString_DlpReports_UsersStatisticsReport()},
                {DlpReportType.KpiReport, resourceProvider.GetString_DlpReports_KpiReport()},
                {DlpReportType.PoliciesStatisticsReport, resourceProvider.GetString_DlpReports_PoliciesStatisticsReport()}
            };
        }
    }
}
