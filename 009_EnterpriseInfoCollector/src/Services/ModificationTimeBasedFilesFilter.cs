/*
 * Keeps only paths whose UTC last-write time is strictly later than the given minimum; a file
 * written exactly at the minimum is dropped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Enterprise.InfoCollector.Services
{
    sealed public class ModificationTimeBasedFilesFilter : IFilesFilter
    {
        private readonly DateTime _minimalModificationTime;

        public ModificationTimeBasedFilesFilter(DateTime minimalModificationTime)
        {
            _minimalModificationTime = minimalModificationTime;
        }

        public string Description { get { return string.Format("Last modification time should be late than {0:dd.MM.yy H:mm zzz}", new DateTimeOffset(_minimalModificationTime)); } }

        public IEnumerable<string> Filter(IEnumerable<string> filePaths)
        {
            // DateTime comparison ignores Kind, so the minimum must already be in UTC;
            // Directory.GetLastWriteTimeUtc accepts file paths too.
            return filePaths.Where(filePath => Directory.GetLastWriteTimeUtc(filePath) > _minimalModificationTime);
        }
    }
}
