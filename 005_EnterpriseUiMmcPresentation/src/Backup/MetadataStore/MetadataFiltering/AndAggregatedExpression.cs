using System.Collections.Generic;

namespace Enterprise.Backup.MetadataStore.MetadataFiltering
{
    /// <summary>
    /// Matches the items that all its expressions match.
    /// </summary>
    public sealed class AndAggregatedExpression : MetadataFilteringExpression
    {
        public AndAggregatedExpression(params MetadataFilteringExpression[] expressions)
        {
            Expressions = expressions;
        }

        public IList<MetadataFilteringExpression> Expressions { get; private set; }
    }
}
