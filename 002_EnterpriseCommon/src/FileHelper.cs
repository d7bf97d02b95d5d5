using System.IO;

namespace Enterprise.Common
{
    /// <summary>
    /// Opens files as the product reads them.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// Opens an existing file for reading while other processes may still read and write it.
        /// </summary>
        public static Stream OpenFileForSharedRead(string path)
        {
            return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
        }
    }
}
