namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// The definitions of the metadata store's database.
    /// </summary>
    public interface IMetadataStoreSchemaDefinitions
    {
        DatabaseSchemaDefinition DatabaseSchemaDefinition { get; }
    }
}
