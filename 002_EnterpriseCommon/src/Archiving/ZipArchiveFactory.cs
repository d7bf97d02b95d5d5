/*
 * Opens zip archives for writing and gives each added file a distinct entry name. OpenWrite picks
 * Create or Update mode from the target file. The returned archive keeps the set of names used so
 * far; in Update mode that set starts with the existing entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Enterprise.Common.Archiving
{
    /// <summary>
    /// Makes zip archives: a new file is created, a non-empty existing one is added to. A name that the
    /// archive holds already gets a number, e.g. "files-not-found_2.txt".
    /// </summary>
    public sealed class ZipArchiveFactory : IArchiveFactory
    {
        public IArchive OpenWrite(string path)
        {
            // A missing or zero-length file is written as a new archive; only a file that has
            // bytes is opened for update.
            bool appendToExisting = File.Exists(path) && new FileInfo(path).Length > 0;
            // Nobody else can open the file while the archive is open; disposing the archive
            // closes this stream.
            var fileStream = new FileStream(path, appendToExisting ? FileMode.Open : FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            try
            {
                return new ZipFileArchive(new ZipArchive(fileStream, appendToExisting ? ZipArchiveMode.Update : ZipArchiveMode.Create));
            }
            catch
            {
                // If ZipArchive rejects the file, for instance an existing file that is not a zip,
                // the stream is closed before the error goes on.
                fileStream.Dispose();
                throw;
            }
        }

        private sealed class ZipFileArchive : IArchive
        {
            private readonly ZipArchive _zipArchive;
            private readonly HashSet<string> _entryNames;

            public ZipFileArchive(ZipArchive zipArchive)
            {
                _zipArchive = zipArchive;
                _entryNames = new HashSet<string>(
                    zipArchive.Mode == ZipArchiveMode.Create ? Enumerable.Empty<string>() : zipArchive.Entries.Select(entry => entry.FullName),
                    StringComparer.OrdinalIgnoreCase);
            }

            /// <summary>
            /// Entry names use '/' between folders, whichever separator the path was given with.
            /// </summary>
            public void AddFile(string pathInArchive, Stream content)
            {
                // A path such as \logs\a.txt becomes logs/a.txt before the uniqueness check.
                ZipArchiveEntry entry = _zipArchive.CreateEntry(MakeUniqueEntryName(pathInArchive.Replace('\\', '/').TrimStart('/')));
                using (Stream entryStream = entry.Open())
                {
                    content.CopyTo(entryStream);
                }
            }

            private string MakeUniqueEntryName(string entryName)
            {
                string uniqueName = entryName;
                string extension = Path.GetExtension(entryName);
                string nameWithoutExtension = entryName.Substring(0, entryName.Length - extension.Length);
                // Add both tests a name and claims it. With a.txt taken, a_2.txt is tried next,
                // then a_3.txt; for archive.tar.gz only .gz counts as the extension, giving
                // archive.tar_2.gz.
                for (int number = 2; !_entryNames.Add(uniqueName); number++)
                {
                    uniqueName = nameWithoutExtension + "_" + number + extension;
                }
                return uniqueName;
            }

            public void Dispose()
            {
                _zipArchive.Dispose();
            }
        }
    }
}
