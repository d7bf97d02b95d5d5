/*
 * Deletes the files in a logs folder whose last write time is older than a configurable number of
 * days, except for the file names it was given to keep.
 */
namespace Enterprise.Logging.TraceListeners
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Enterprise.Common;
    using Enterprise.Common.Threading;

    [Concurrent]
    public sealed class LogsFolderCleanuper
    {
        private readonly Func<int> _daysToKeep;
        private readonly ICurrentTimeProvider _currentTimeProvider;
        private readonly string[] _fileNamesExcludedFromCleanup;

        /// <summary>
        /// daysToKeep is a function that is read each time a file is checked, so a changed setting
        /// applies on the next cleanup.
        /// </summary>
        public LogsFolderCleanuper([NotNull] Func<int> daysToKeep, ICurrentTimeProvider currentTimeProvider, [NotNull] string[] fileNamesExcludedFromCleanup)
        {
            _daysToKeep = daysToKeep;
            _currentTimeProvider = currentTimeProvider;
            _fileNamesExcludedFromCleanup = fileNamesExcludedFromCleanup;
        }

        public void CleanupIfNeeded(string logsFolderPath)
        {
            // The sequence is lazy, so each file is checked just before it is deleted. Blocked
            // files are passed over through IgnoreFileBlockedError.
            IEnumerable<FileInfo> filesToDelete = GetFilesToDelete(logsFolderPath);

            foreach (FileInfo fileInfo in filesToDelete)
            {
                ExceptionHandling.IgnoreFileBlockedError(() => File.Delete(fileInfo.FullName));
            }
        }

        private IEnumerable<FileInfo> GetFilesToDelete(string logsFolderPath)
        {
            var files = Directory.GetFiles(logsFolderPath).Select(fileName => new FileInfo(fileName));
            return files.Where(ShouldDeleteFile);
        }

        private bool ShouldDeleteFile([NotNull] FileInfo file)
        {
            DateTime currentTime = _currentTimeProvider.GetCurrentLocalTime();
            // For example, with 7 days to keep, a file last written more than seven days before
            // the current local time is deleted. The exclusion list is matched against the bare
            // file name with exact, case-sensitive comparison.
            DateTime threshold = currentTime.AddDays(-_daysToKeep());
            return file.Exists
                && !_fileNamesExcludedFromCleanup.Contains(file.Name)
                && _currentTimeProvider.ToInternalTime(file.LastWriteTime) < threshold;
        }
    }
}
