/*
 * Creates default report settings through IObjectCreator.
 */
using Enterprise.Common.Collections;
using Enterprise.Common.Dlp;
using Enterprise.Common.Helpers.FlaggedEnum;

namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public static class DlpReportSettingsFactory
    {
        /// <summary>
        /// Copies the default property's Name and LocalizedName into a newly created
        /// ISortedProperty, so the settings do not hold the caller's instance. It passes every
        /// DlpIncidentStatus value from EnumExtensions.GetValues to ReplaceContentWithRange on
        /// SelectedStatuses, gives the single copied property to SortedProperties the same way,
        /// includes non-AD users and sets filtering to AllUsers. Both collections must be non-null
        /// on the created object.
        /// </summary>
        public static IDlpIncidentsBasedReportSettings CreateDlpIncidentsBasedReportSettings(IObjectCreator objectCreator, ISortedProperty defaultSortedProperty)
        {
            IDlpIncidentsBasedReportSettings reportSettings = objectCreator.CreateObject<IDlpIncidentsBasedReportSettings>();
            ISortedProperty sortedProperty = objectCreator.CreateObject<ISortedProperty>();
            sortedProperty.Name = defaultSortedProperty.Name;
            sortedProperty.LocalizedName = defaultSortedProperty.LocalizedName;
            
            reportSettings.SelectedStatuses.ReplaceContentWithRange(EnumExtensions.GetValues<DlpIncidentStatus>());
            reportSettings.SortedProperties.ReplaceContentWithRange(sortedProperty.Yield());

            reportSettings.IncludeNonAdUsers = true;
            reportSettings.AdUsersFiltrationMode = AdUsersFiltrationMode.AllUsers;
            return reportSettings;
        }

        /// <summary>
        /// Returns a freshly created common settings object without setting any of its values.
        /// </summary>
        public static ICommonDlpReportSettings CreateCommonDlpReportSettings(IObjectCreator objectCreator)
        {
            return objectCreator.CreateObject<ICommonDlpReportSettings>();
        }
    }
}
