/*
 * A leaf of a filter tree that carries a field name, a comparison type and a value as data
 * members.
 */
using System.Runtime.Serialization;
using Enterprise.Common.Dlp;

namespace Enterprise.Backup.MetadataStore.MetadataFiltering
{
    /// <summary>
    /// Compares an item's field with a value.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DlpIncidentStatus))]
    [KnownType(typeof(DlpIncidentAction))]
    [KnownType(typeof(DlpIncidentSeverity))]
    public sealed class BinaryPredicate : MetadataFilteringExpression
    {
        public BinaryPredicate(string fieldName, BinaryPredicateTypes predicateType, object value)
        {
            FieldName = fieldName;
            PredicateType = predicateType;
            Value = value;
        }

        [DataMember]
        public string FieldName { get; private set; }

        [DataMember]
        public BinaryPredicateTypes PredicateType { get; private set; }

        /// <summary>
        /// Value is typed object, so the data-contract serializer can handle only runtime types it
        /// knows. The three DLP enums are declared above as known types.
        /// DateTimeFilterExpressionViewModel supplies DateTime values.
        /// </summary>
        [DataMember]
        public object Value { get; private set; }
    }
}
