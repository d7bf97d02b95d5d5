using System.IO;

namespace Enterprise.Ui.Mmc.FileStorage
{
    /// <summary>
    /// Creates and deletes files on this computer's disks.
    /// </summary>
    public sealed class LocalFileOperations : IFileOperations
    {
        /// <summary>
        /// Creates the file for writing, or empties the one that is there.
        /// </summary>
        public Stream CreateFile(string filePath)
        {
            return File.Create(filePath);
        }

        public void DeleteFile(string filePath)
        {
            File.Delete(filePath);
        }
    }
}
