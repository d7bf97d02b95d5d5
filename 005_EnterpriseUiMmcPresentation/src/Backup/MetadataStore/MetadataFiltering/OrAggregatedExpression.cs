using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Enterprise.Backup.MetadataStore.MetadataFiltering
{
    /// <summary>
    /// Matches the items that any of its expressions matches.
    /// </summary>
    [DataContract]
    public sealed class OrAggregatedExpression : MetadataFilteringExpression
    {
        public OrAggregatedExpression(params MetadataFilteringExpression[] expressions)
        {
            Expressions = expressions;
        }

        [DataMember]
        public IList<MetadataFilteringExpression> Expressions { get; private set; }
    }
}
