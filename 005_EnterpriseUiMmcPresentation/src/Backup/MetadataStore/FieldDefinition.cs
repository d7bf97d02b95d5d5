namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// A field of the metadata store's database.
    /// </summary>
    public class FieldDefinition
    {
        public string Name { get; set; }
    }
}
