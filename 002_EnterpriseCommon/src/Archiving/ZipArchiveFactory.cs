using System.IO;
using System.IO.Compression;

namespace Enterprise.Common.Archiving
{
    /// <summary>
    /// Makes zip archives: a new file is created, a non-empty existing one is added to.
    /// </summary>
    public sealed class ZipArchiveFactory : IArchiveFactory
    {
        public IArchive OpenWrite(string path)
        {
            bool appendToExisting = File.Exists(path) && new FileInfo(path).Length > 0;
            var fileStream = new FileStream(path, appendToExisting ? FileMode.Open : FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            try
            {
                return new ZipFileArchive(new ZipArchive(fileStream, appendToExisting ? ZipArchiveMode.Update : ZipArchiveMode.Create));
            }
            catch
            {
                fileStream.Dispose();
                throw;
            }
        }

        private sealed class ZipFileArchive : IArchive
        {
            private readonly ZipArchive _zipArchive;

            public ZipFileArchive(ZipArchive zipArchive)
            {
                _zipArchive = zipArchive;
            }

            /// <summary>
            /// Entry names use '/' between folders, whichever separator the path was given with.
            /// </summary>
            public void AddFile(string pathInArchive, Stream content)
            {
                ZipArchiveEntry entry = _zipArchive.CreateEntry(pathInArchive.Replace('\\', '/').TrimStart('/'));
                using (Stream entryStream = entry.Open())
                {
                    content.CopyTo(entryStream);
                }
            }

            public void Dispose()
            {
                _zipArchive.Dispose();
            }
        }
    }
}
