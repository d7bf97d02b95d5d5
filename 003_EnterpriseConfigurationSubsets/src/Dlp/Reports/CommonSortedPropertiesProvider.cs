/*
 * Builds the sort properties shared by incident reports. Each property comes from a lambda over
 * DlpIncidentBase and a localized header string from the resource provider, and
 * SortedPropertyFactory takes the property's Name from the lambda's member.
 */
using System;
using System.Linq.Expressions;

using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;

namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public static class CommonSortedPropertiesProvider
    {
        /// <summary>
        /// Returns six properties: incident id, status, detection time, violations count, action
        /// and manager. They appear in the order written, and every call builds new instances.
        /// </summary>
        public static ISortedProperty[] GetAllProperties(SortedPropertyFactory sortedPropertyFactory, IResourceProvider resourceProvider)
        {
            return new[]
                {
                    Create<int>(incident => incident.IncidentDisplayId, resourceProvider.GetString_DlpIncidentDetailedReport_IncidentId(), sortedPropertyFactory),
                    Create<DlpIncidentStatus>(incident => incident.Status, resourceProvider.GetString_DlpIncidentDetailedReport_IncidentStatus(), sortedPropertyFactory),
                    Create<DateTime>(incident => incident.DetectionTimeUtc, resourceProvider.GetString_DlpIncidentDetailedReport_IncidentDateTime(), sortedPropertyFactory),
                    Create<int>(incident => incident.DetectedViolationsCount, resourceProvider.GetString_DlpIncidentDetailedReport_IncidentDetectedViolationsCount(), sortedPropertyFactory),
                    Create<DlpIncidentAction>(incident => incident.Action, resourceProvider.GetString_DlpIncidentDetailedReport_IncidentAction(), sortedPropertyFactory),
                    Create<string>(incident => incident.ManagerName, resourceProvider.GetString_DlpIncidentDetailedReport_IncidentManager(), sortedPropertyFactory),
                };
        }

        /// <summary>
        /// Fixes TIncident to DlpIncidentBase, so the lambdas only have to name T and the factory's
        /// generic Create can still infer its arguments.
        /// </summary>
        private static ISortedProperty Create<T>(Expression<Func<DlpIncidentBase, T>> getField, string localizedValue, SortedPropertyFactory sortedPropertyFactory)
        {
            return sortedPropertyFactory.Create(getField, localizedValue);
        }
    }
}
