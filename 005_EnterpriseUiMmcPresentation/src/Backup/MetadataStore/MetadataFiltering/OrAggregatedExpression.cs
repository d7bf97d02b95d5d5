using System.Collections.Generic;

namespace Enterprise.Backup.MetadataStore.MetadataFiltering
{
    /// <summary>
    /// Matches the items that any of its expressions matches.
    /// </summary>
    public sealed class OrAggregatedExpression : MetadataFilteringExpression
    {
        public OrAggregatedExpression(params MetadataFilteringExpression[] expressions)
        {
            Expressions = expressions;
        }

        public IList<MetadataFilteringExpression> Expressions { get; private set; }
    }
}
