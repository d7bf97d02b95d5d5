/*
 * Builds the metadata store's filter expressions over DLP incident fields. A field lambda is
 * reduced to its property name and wrapped in an equality predicate. The status filters reuse that
 * for the Status field, and a set of statuses becomes an OR of one predicate per status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common.Dlp;
using Enterprise.Common.Helpers;

namespace Enterprise.Scanning.Dlp.Incidents
{
    /// <summary>
    /// The metadata store's filters of DLP incidents, by their fields.
    /// </summary>
    public static class DlpIncidentFilters
    {
        public static MetadataFilteringExpression FieldIs<TProperty>(Expression<Func<DlpIncidentBase, TProperty>> field, TProperty value)
        {
            // Only the property's name is taken from the expression, and the value is compared
            // with Equals. For example, the Status lambda with a status value gives a Status
            // equals that value predicate.
            return new BinaryPredicate(PropertyInfoExtractor<DlpIncidentBase>.GetName(field), BinaryPredicateTypes.Equals, value);
        }

        public static MetadataFilteringExpression ByStatus(DlpIncidentStatus status)
        {
            return FieldIs(incident => incident.Status, status);
        }

        public static MetadataFilteringExpression AnyOfStatuses(IEnumerable<DlpIncidentStatus> statuses)
        {
            // The statuses are enumerated once into an array, in the given order. For example, two
            // statuses give an OR of two Status predicates, and a repeated status gives a repeated
            // term.
            return new OrAggregatedExpression(statuses.Select(ByStatus).ToArray());
        }
    }
}
