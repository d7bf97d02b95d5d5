using System.Runtime.Serialization;

namespace Enterprise.Backup.MetadataStore.MetadataFiltering
{
    /// <summary>
    /// Matches every item.
    /// </summary>
    [DataContract]
    public sealed class EverythingMatchExpression : MetadataFilteringExpression
    {
    }
}
