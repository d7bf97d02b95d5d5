/*
 * Names the properties a per-user DLP report can be sorted by, and names the type that localizes
 * them.
 */
using Enterprise.Common.Localizing;

namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    [EnumLocalizerType(typeof(DlpByUsersReportSortedPropertiesLocalizer))]
    public enum DlpByUsersReportSortedProperties
    {
        IncidentsCount,

        UserName,

        Department
    }
}
