namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// One stored item: its id in the store and its XML.
    /// </summary>
    public class Metadata
    {
        public int MetadataId { get; set; }

        public string Xml { get; set; }
    }
}
