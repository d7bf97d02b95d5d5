namespace Enterprise.Backup.MetadataStore.MetadataFiltering
{
    /// <summary>
    /// Matches every item.
    /// </summary>
    public sealed class EverythingMatchExpression : MetadataFilteringExpression
    {
    }
}
