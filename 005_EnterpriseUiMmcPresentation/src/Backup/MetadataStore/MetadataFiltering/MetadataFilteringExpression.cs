namespace Enterprise.Backup.MetadataStore.MetadataFiltering
{
    /// <summary>
    /// A condition on the stored items' fields, which the metadata store evaluates.
    /// </summary>
    public abstract class MetadataFilteringExpression
    {
    }
}
