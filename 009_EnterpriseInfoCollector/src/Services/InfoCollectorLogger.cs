/*
 * Writes timestamped lines to one log file and can hand out a separate read stream over the same
 * file. The writer flushes on every line. The reader opens with ReadWrite sharing so it can
 * coexist with the writer still holding the file.
 */
using System;
using System.IO;
using Enterprise.Common;
using Enterprise.Common.Logging;

namespace Enterprise.InfoCollector.Services
{
    sealed public class InfoCollectorLogger : IComponentLogger, IDisposable
    {
        private readonly DisposedObjectGuard _disposeGuard;

        private readonly StreamWriter _fileWriter;
        private readonly string _filename;

        public InfoCollectorLogger(string filename)
        {
            _filename = filename;
            // StreamWriter given a path replaces any existing file, so each run starts a fresh
            // log.
            _fileWriter = new StreamWriter(filename) {AutoFlush = true};
            _disposeGuard = new DisposedObjectGuard(this, true);
        }

        public Stream GetStream()
        {
            _fileWriter.Flush();
            return new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        public void Write(EventSeverity severity, string eventMessage)
        {
            _disposeGuard.CheckDisposedObjectAccess();

            _fileWriter.WriteLine("{0}\t{1}", DateTime.Now, eventMessage);
        }

        public void Dispose()
        {
            _disposeGuard.DisposeOnce(() =>
            {
                _fileWriter.Dispose();
            });
        }
    }
}
