/*
 * Compresses the log and CSV files in a folder into .zip files next to them and then deletes the
 * originals. Errors for blocked or missing files are ignored through
 * ExceptionHandling.IgnoreFileBlockedOrNotFoundError, so such a file is left as it is.
 */
namespace Enterprise.Logging.TraceListeners
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Enterprise.Common;
    using Enterprise.Common.Archiving;
    using Enterprise.Common.IO;
    using Enterprise.Common.Helpers;
    using Enterprise.Common.Threading;
    using Enterprise.Common.Utilities;

    [Concurrent]
    public sealed class LogFilesArchiver : ILogArchiver
    {
        public void ArchiveFilesNotInUse(string logsFolderPath)
        {
            foreach (FileInfo fileInfo in GetLogFilesToArchive(logsFolderPath))
            {
                ArchiveFile(fileInfo);
            }
        }

        private IEnumerable<FileInfo> GetLogFilesToArchive(string folderPath)
        {
            // Searches only the top folder for each pattern and builds the complete list before
            // any archiving starts.
            return _logFilePatterns.SelectMany(matchPattern => Directory.GetFiles(folderPath, matchPattern)).Select(filename => new FileInfo(filename)).ToArray();
        }

        /// <summary>
        /// For example, app.log becomes app.log.zip holding one entry named app.log, and the
        /// archive's creation time is set one second after the log's. The log is deleted only after
        /// its stream is closed.
        /// </summary>
        private static void ArchiveFile(FileInfo fileInfo)
        {
            string zippedFileName = fileInfo.FullName + ".zip";
            ExceptionHandling.IgnoreFileBlockedOrNotFoundError(
                () =>
                {
                    // Opening with ReadWrite access and FileShare.Read fails while any other
                    // handle has write access, which keeps files still in use out of the archive.
                    using (var fileStream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
                    {
                        Archive(Path.GetFileName(fileInfo.FullName), fileStream, zippedFileName);
                        File.SetCreationTime(zippedFileName, fileInfo.CreationTime.AddSeconds(1));
                    }
                    SyncFileOperations.DeleteFile(fileInfo.FullName);
                });
        }

        private static void Archive(string fileName, Stream inputStream, string outputFilename)
        {
            // Compresses into a temporary file first, then deletes any existing archive and copies
            // the finished file into its place, so a failed compression leaves the old archive
            // untouched.
            using (var tempFileHolder = new TempFileHolder())
            {
                Compress(fileName, inputStream, tempFileHolder.Filename);
                SyncFileOperations.DeleteFile(outputFilename);
                File.Copy(tempFileHolder.Filename, outputFilename);
            }
        }

        private static void Compress(string inputFileName, Stream inputStream, string outputFileName)
        {
            var zipArchiveFactory = new ZipArchiveFactory();
            using (IArchive archive = zipArchiveFactory.OpenWrite(outputFileName))
            {
                archive.AddFile(inputFileName, inputStream);
            }
        }

        private readonly string[] _logFilePatterns = { "*.log", "*.csv" };
    }
}
