/*
 * Extends the logger swapper so that, until the full logger is installed, every message is also
 * written to a dedicated startup log file and kept in memory. SetFullblownImplementation closes
 * the file and replays the buffered entries into the new logger, so it receives everything logged
 * during startup. Dispose also closes the file. A shared lock and flag keep writes from reaching
 * the file after it is closed.
 */
using System.IO;
using System.Collections.Generic;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;

namespace Common.Logging
{
    [Concurrent]
    public class LoggerSwapperWithDevotedStartupLogFile : LoggerSwapper
    {
        private readonly object _locker = new object();
        private readonly List<LogEntry> _logEntriesWaitingToBeDumpedToFullblownLogger = new List<LogEntry>();
        private readonly StreamWriter _startupLogStreamWriter;
        private bool _fullblownImplementationIsSet;

        public LoggerSwapperWithDevotedStartupLogFile(IDisposableLogger logger, string startupLogPath) : base(logger)
        {
            Enterprise.Common.Guard.CheckNotEmpty(startupLogPath, "startupLogPath");

            // Creates the startup log's folder if needed. FileMode.Create truncates any earlier
            // file, and FileShare.Read lets others read it while it is written.
            System.IO.Directory.CreateDirectory(Path.GetDirectoryName(startupLogPath));

            _startupLogStreamWriter = new StreamWriter(new FileStream(startupLogPath, FileMode.Create, FileAccess.Write, FileShare.Read) );
        }

        public override void Write(string message, EventSeverity eventType, string category, int eventId)
        {
            // The base swapper receives each message first; the startup copy is added afterwards
            // only while the flag is still false.
            base.Write(message, eventType, category, eventId);
            lock (_locker)
            {
                if (!_fullblownImplementationIsSet)
                {
                    StoreLogEntryAndWriteMessageToStartupLogger(message, eventType, category, eventId);
                }
            }
        }

        public override void SetFullblownImplementation(IDisposableLogger logger)
        {
            base.SetFullblownImplementation(logger);
            // Setting the flag before the replay stops new writes from adding entries to the list
            // while it is enumerated.
            SwitchToFullBlownState();

            foreach (var logEntry in _logEntriesWaitingToBeDumpedToFullblownLogger)
            {
                logEntry.WriteSelfToLogger(logger);
            }
        }

        public override void Dispose()
        {
            SwitchToFullBlownState();
            base.Dispose();
        }

        private void StoreLogEntryAndWriteMessageToStartupLogger(string message, EventSeverity eventType, string category, int eventId)
        {
            _logEntriesWaitingToBeDumpedToFullblownLogger.Add(new LogEntry(message, eventType, category, eventId));

            // Each file line is the message followed by its category, such as "Started
            // (category=Init)". Severity and event id are kept only in the buffered entry.
            _startupLogStreamWriter.WriteLine(message + " (category=" + category + ")");
        }

        private void SwitchToFullBlownState()
        {
            lock (_locker)
            {
                _fullblownImplementationIsSet = true;
                _startupLogStreamWriter.Dispose();
            }
        }

        private class LogEntry
        {
            private readonly string _message;
            private readonly EventSeverity _eventType;
            private readonly string _category;
            private readonly int _eventId;

            public LogEntry(string message, EventSeverity eventType, string category, int eventId)
            {
                _eventId = eventId;
                _category = category;
                _eventType = eventType;
                _message = message;
            }

            public void WriteSelfToLogger(ILogger logger)
            {
                logger.Write(_message, _eventType, _category, _eventId);
            }
        }
    }
}
