/*
 * Narrows an incidents-based report by incident status, by selected AD users and groups, by
 * whether non-AD users count, and by categories and policies, and orders it by sorted properties.
 */
using System.Collections.Generic;
using Enterprise.Common.Dlp;

namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public interface IDlpIncidentsBasedReportSettings : ICommonDlpReportSettings
    {
        ICollection<DlpIncidentStatus> SelectedStatuses { get; set; }
        ICollection<ISortedProperty> SortedProperties { get; set; }
        ICollection<IDlpAdObject> SelectedUsersAndGroups { get; set; }
        AdUsersFiltrationMode AdUsersFiltrationMode { get; set; }
        bool IncludeNonAdUsers { get; set; }
        IDlpCategoriesAndPoliciesFilter CategoriesAndPoliciesFilter { get; set; }
    }
}
