/*
 * Copies the files of one folder that pass a filter into an archive, under a given folder path.
 * When the folder is missing or nothing passes, a warning is logged. A files-not-found.txt note
 * carrying the same message is then added instead, so the archive itself shows why it is empty.
 */
using Enterprise.Common.Archiving;
using Enterprise.Common.Logging;
using System;
using System.IO;
using System.Linq;
using Enterprise.Common.Utilities;

namespace Enterprise.InfoCollector.Services
{
    sealed public class FolderFilesCollector
    {
        private readonly IFilesFilter _filesFilter;
        private readonly string _folderPath;
        private readonly string _folderPathInArchive;
        private readonly IComponentLogger _logger;
        private readonly SearchOption _searchOption;

        public FolderFilesCollector(string folderPath, SearchOption searchOption, string folderPathInArchive, IFilesFilter filesFilter, IComponentLogger logger)
        {
            _folderPath = folderPath;
            _searchOption = searchOption;
            _folderPathInArchive = folderPathInArchive;
            _filesFilter = filesFilter;
            _logger = logger;
        }

        public void CollectInto(IArchive archive)
        {
            if (string.IsNullOrWhiteSpace(_folderPath) || !Directory.Exists(_folderPath))
            {
                ReportErrorAndCreateStubFile(archive, "The folder " + _folderPath + " does not exist.");
                return;
            }

            // "*" lists every file, recursively or not according to the search option, and the
            // filter alone decides which are kept.
            var filePaths = Directory.GetFiles(_folderPath, "*", _searchOption);
            var filteredFilePaths = _filesFilter.Filter(filePaths).ToArray();
            if (filteredFilePaths.Length == 0)
            {
                ReportErrorAndCreateStubFile(archive, "There are no files in the folder " + _folderPath + " that satisfy the following filters: " + _filesFilter.Description + ".");
                return;
            }

            // An exception opening or adding a file leaves this method, so the remaining files are
            // skipped; CollectorTaskGroup logs it and moves to the next collector.
            foreach (var filePath in filteredFilePaths)
            {
                var filePathInArchive = MakeFilePathInArchive(filePath);
                using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) // we need ReadWrite share mode, because Fail reports are often blocked for writing.
                    archive.AddFile(filePathInArchive, fileStream);
                _logger.WriteInformation("Added file '" + filePath + "' into archive '" + Path.GetFileName(filePathInArchive) + "'");
            }
        }

        private void ReportErrorAndCreateStubFile(IArchive archive, string errorMessage)
        {
            _logger.WriteWarning(errorMessage);
            CreateStubFileInArchive(archive, "files-not-found.txt", errorMessage);
        }

        /// <summary>
        /// Strips the folder prefix and any leading separator. Example: folder "C:\logs", file
        /// "C:\logs\sub\a.log" and archive folder "Logs" give "Logs\sub\a.log". The trim makes a
        /// folder given with or without a trailing separator give the same result.
        /// </summary>
        private string MakeFilePathInArchive(string filePath)
        {
            var relativeFilePath = filePath.Substring(_folderPath.Length).TrimStart(Path.DirectorySeparatorChar);
            return Path.Combine(_folderPathInArchive, relativeFilePath);
        }

        /// <summary>
        /// The text goes into a temporary file from TempFileHolder, which is then streamed into the
        /// archive.
        /// </summary>
        private static void CreateStubFileInArchive(IArchive archive, string filePathInArchive, string fileContents)
        {
            using (var tempFileHolder = new TempFileHolder())
            {
                File.WriteAllText(tempFileHolder.Filename, fileContents);
                using (var stream = tempFileHolder.OpenStream())
                    archive.AddFile(filePathInArchive, stream);
            }
        }
    }
}
