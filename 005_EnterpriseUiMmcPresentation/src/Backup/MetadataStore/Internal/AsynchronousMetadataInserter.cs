namespace Enterprise.Backup.MetadataStore.Internal
{
    /// <summary>
    /// The backup service's inserter of metadata (DLP incidents among them) into the store, which works apart from
    /// the callers that give it the metadata. Only its reactive events are in the copy.
    /// </summary>
    public static class AsynchronousMetadataInserter
    {
        public enum MetadataInserterEvents
        {
            GenericMetadataInserterStarted,
            MetadataInserted
        }
    }
}
