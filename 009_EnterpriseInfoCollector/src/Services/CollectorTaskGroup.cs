/*
 * Builds one archive from a set of collectors: every collector writes into a temporary archive,
 * and only after that archive is closed does it replace the target file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Enterprise.Common.Archiving;
using Enterprise.Common.Helpers;
using Enterprise.Common.IO;
using Enterprise.InfoCollector.Collectors;

namespace Enterprise.InfoCollector.Services
{
    sealed public class CollectorTaskGroup
    {
        private readonly IArchiveFactory _archiveFactory;
        private readonly InfoCollectorBase<IArchive>[] _collectors;
        private readonly InfoCollectorLogger _logger;
        private readonly string _archivePath;

        internal CollectorTaskGroup(IArchiveFactory archiveFactory, string archivePath, IEnumerable<InfoCollectorBase<IArchive>> collectors,
            string description, InfoCollectorLogger logger)
        {
            Description = description;
            _collectors = collectors.ToArray();
            _logger = logger;
            _archivePath = archivePath;
            _archiveFactory = archiveFactory;
        }

        internal string Description { get; private set; }

        internal int CollectorsCount
        {
            get
            {
                return _collectors.Length;
            }
        }

        /// <summary>
        /// A collector's exception is logged and the loop goes on, so it never fails the group;
        /// exceptions from opening, deleting or moving escape to the caller.
        /// </summary>
        internal void Execute(System.Action<string> notifyNextTaskStarted)
        {
            var bufferArchivePath = PathHelper.GenerateTempFilePath("");
            using (var archive = _archiveFactory.OpenWrite(bufferArchivePath))
            {
                foreach (var collector in _collectors)
                {
                    try
                    {
                        // Announced before the collector runs, so failing collectors still advance
                        // the progress count.
                        notifyNextTaskStarted(collector.Description);
                        collector.CollectInto(archive);
                    }
                    catch (System.Exception ex)
                    {
                        _logger.WriteCollectorFailException(ex, collector.Description);
                    }
                }
            }

            // The move follows the closed using block, since the buffer archive must be fully
            // written first; the old target is deleted because File.Move does not overwrite.
            SyncFileOperations.DeleteFile(_archivePath);
            File.Move(bufferArchivePath, _archivePath);
        }
    }
}
