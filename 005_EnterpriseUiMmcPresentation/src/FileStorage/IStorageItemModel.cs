namespace Enterprise.Ui.Mmc.FileStorage
{
    /// <summary>
    /// A file kept in the server's storage, e.g. the object attached to a DLP incident.
    /// </summary>
    public interface IStorageItemModel
    {
        string FileName { get; }

        long FileSize { get; }

        /// <summary>
        /// The identifier of the file's metadata, by which the server gives its content.
        /// </summary>
        int MetadataId { get; }
    }
}
