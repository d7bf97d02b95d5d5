/*
 * Maps the by-user report's sort options to localized strings.
 */
using System.Collections.Generic;
using Enterprise.Common.Localizing;

namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public sealed class DlpByUsersReportSortedPropertiesLocalizer : EnumLocalizer<DlpByUsersReportSortedProperties>
    {
        /// <summary>
        /// Builds a new dictionary of three entries on every call: incidents count, user name and
        /// department. Enum members missing from the dictionary get no text. A duplicate key makes
        /// the initializer throw ArgumentException.
        /// </summary>
        public override IDictionary<DlpByUsersReportSortedProperties, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
        {
            return new Dictionary<DlpByUsersReportSortedProperties, string>
                {
                   {DlpByUsersReportSortedProperties.IncidentsCount,    resourceProvider.GetString_DlpByUsersReport_Sorting_IncidentsCount()},
                   {DlpByUsersReportSortedProperties.UserName,          resourceProvider.GetString_DlpByUsersReport_Sorting_UserName()},
                   {DlpByUsersReportSortedProperties.Department,        resourceProvider.GetString_DlpByUsersReport_Sorting_Department()}
                };
        }
    }
}
