using System.Runtime.Serialization;

namespace Enterprise.Backup.MetadataStore.MetadataFiltering
{
    /// <summary>
    /// A condition on the stored items' fields, which the metadata store evaluates.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AndAggregatedExpression))]
    [KnownType(typeof(OrAggregatedExpression))]
    [KnownType(typeof(BinaryPredicate))]
    [KnownType(typeof(EverythingMatchExpression))]
    public abstract class MetadataFilteringExpression
    {
    }
}
