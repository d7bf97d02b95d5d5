/*
 * Builds enum-based sort properties for the by-user report. Each one takes its Name from the enum
 * value's ToString, so UserName becomes "UserName", and its localized text from
 * SortedPropertyFactory.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public static class ByUserReportSortedPropertiesProvider
    {
        /// <summary>
        /// Returns three properties, always in the order IncidentsCount, UserName, Department.
        /// </summary>
        public static ISortedProperty[] GetAllProperties(SortedPropertyFactory sortedPropertyFactory)
        {
            return new[] {
                sortedPropertyFactory.CreateFromEnum(DlpByUsersReportSortedProperties.IncidentsCount),
                sortedPropertyFactory.CreateFromEnum(DlpByUsersReportSortedProperties.UserName),
                sortedPropertyFactory.CreateFromEnum(DlpByUsersReportSortedProperties.Department)
            };
        }

        public static ISortedProperty Create<T>(T enumValue, SortedPropertyFactory sortedPropertyFactory) where T: struct
        {
            return sortedPropertyFactory.CreateFromEnum(enumValue);
        }
    }
}
