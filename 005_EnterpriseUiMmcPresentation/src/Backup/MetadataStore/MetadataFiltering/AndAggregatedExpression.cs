/*
 * A filter-tree node that combines child expressions, carried to the store as a data contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Enterprise.Backup.MetadataStore.MetadataFiltering
{
    /// <summary>
    /// Matches the items that all its expressions match.
    /// </summary>
    [DataContract]
    public sealed class AndAggregatedExpression : MetadataFilteringExpression
    {
        public AndAggregatedExpression(params MetadataFilteringExpression[] expressions)
        {
            // The params array itself is stored as the list. A call with no arguments gives an
            // empty list, and later changes to a passed array show through.
            Expressions = expressions;
        }

        [DataMember]
        public IList<MetadataFilteringExpression> Expressions { get; private set; }
    }
}
