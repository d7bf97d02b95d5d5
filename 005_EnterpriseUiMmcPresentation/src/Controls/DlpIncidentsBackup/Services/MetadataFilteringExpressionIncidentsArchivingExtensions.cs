/*
 * Narrows any metadata filter for incident backup. The resulting AND expression matches only
 * incidents whose status is among DlpIncidentStatusExtensions.Closed, whose IsArchived field is
 * false, and which also satisfy the caller's expression.
 */
using System.Linq.Expressions;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common.Dlp;
using Enterprise.Scanning.Dlp.Incidents;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
    internal static class MetadataFilteringExpressionIncidentsArchivingExtensions
    {
        internal static MetadataFilteringExpression SieveForIncidentsBackup(
            this MetadataFilteringExpression expression)
        {
           return new AndAggregatedExpression(
                DlpIncidentFilters.AnyOfStatuses(DlpIncidentStatusExtensions.Closed),
                DlpIncidentFilters.FieldIs<bool>(incident => incident.IsArchived, false),
                expression);
        }
    }
}
