namespace Enterprise.Common.Archiving
{
    /// <summary>
    /// Opens archives for writing.
    /// </summary>
    public interface IArchiveFactory
    {
        /// <summary>
        /// Creates the archive at the path, or opens the existing one there to add to it.
        /// </summary>
        IArchive OpenWrite(string path);
    }
}
