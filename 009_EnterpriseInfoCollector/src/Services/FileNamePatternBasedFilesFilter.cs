/*
 * Filters file paths by matching a regular expression against the file-name part of each path. Two
 * factories build anchored, case-insensitive patterns, one from an exact name and one from an
 * extension.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Enterprise.InfoCollector.Services
{
    sealed public class FileNamePatternBasedFilesFilter : IFilesFilter
    {
        private readonly Regex _fileNamePattern;

        private const char LineStart = '^';
        private const char LineFinish = '$';
        
        public FileNamePatternBasedFilesFilter(Regex fileNamePattern)
        {
            _fileNamePattern = fileNamePattern;
        }

        public string Description { get { return string.Format("Full name should match pattern \"{0}\"", _fileNamePattern); } }

        /// <summary>
        /// Any directory part is dropped, so "C:\x\a.log" yields a pattern for "a.log" alone.
        /// </summary>
        public static FileNamePatternBasedFilesFilter CreateFileNameWithExtensionBasedFilesFilter(string fileNameWithExtension)
        {
            // The name is escaped, so a dot in it matches only a dot: "a.log" does not match
            // "aXlog".
            var fileNamePattern = LineStart + Regex.Escape(Path.GetFileName(fileNameWithExtension)) + LineFinish;
            return new FileNamePatternBasedFilesFilter(new Regex(fileNamePattern, RegexOptions.IgnoreCase));
        }

        /// <summary>
        /// Leading dots and asterisks are trimmed, so "*.log", ".log" and "log" all give ^.*\.log$,
        /// which matches "App.LOG".
        /// </summary>
        public static FileNamePatternBasedFilesFilter CreateFileExtensionBasedFilesFilter(string fileNameExtension)
        {
            var fileNamePattern = string.Format("{0}.*\\.{1}{2}", LineStart, fileNameExtension.TrimStart('.', '*'), LineFinish);
            return new FileNamePatternBasedFilesFilter(new Regex(fileNamePattern, RegexOptions.IgnoreCase));
        }

        /// <summary>
        /// Deferred: the regex runs only when the result is enumerated, and paths with no file name
        /// are dropped.
        /// </summary>
        public IEnumerable<string> Filter(IEnumerable<string> filePaths)
        {
            return filePaths
                .Where(filePath =>
                {
                    var fileName = Path.GetFileName(filePath);
                    return fileName != null && _fileNamePattern.IsMatch(fileName);
                });
        }
    }
}
