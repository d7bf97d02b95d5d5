using System;
using System.IO;

namespace Enterprise.Common.Utilities
{
    /// <summary>
    /// Holds the name of a new temporary file, and deletes the file on Dispose.
    /// </summary>
    public sealed class TempFileHolder : IDisposable
    {
        public TempFileHolder()
        {
            Filename = Path.GetTempFileName();
        }

        public string Filename { get; private set; }

        /// <summary>
        /// Opens the file for reading and writing.
        /// </summary>
        public Stream OpenStream()
        {
            return new FileStream(Filename, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
        }

        public void Dispose()
        {
            File.Delete(Filename);
        }
    }
}
