/*
 * Lists the four DLP report kinds, numbered 0 to 3 in declared order, and names their localizer
 * type.
 */
using Enterprise.Common.Localizing;

namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    [EnumLocalizerType(typeof(DlpReportTypeLocalizer))]
    public enum DlpReportType
    {
        DetailedIncidentsReport,
        UsersStatisticsReport,
        KpiReport,
        PoliciesStatisticsReport   
    }
}
