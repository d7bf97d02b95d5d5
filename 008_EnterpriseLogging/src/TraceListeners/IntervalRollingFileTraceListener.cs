/*
 * Writes formatted log messages to files managed by an IFileRoller, one line per message. The
 * public constructors build a FileRoller from the listener configuration, and use UTF-8 with a
 * byte order mark when no encoding is given. Every write and every Dispose runs under _writerSync,
 * so rolling, writing and closing never overlap.
 */
namespace Enterprise.Logging.TraceListeners
{
    using System;
    using System.IO;
    using System.Text;
    using Enterprise.Common;
    using Enterprise.Common.Helpers;
    using Enterprise.Common.Logging;
    using Enterprise.Common.Threading;

    [Concurrent]
    public partial class IntervalRollingFileTraceListener : ITraceListener
    {
        public IntervalRollingFileTraceListener(FileRollingLoggerConfiguration configuration, [CanBeNull] object header, ILogMessageFormatter formatter, ICurrentTimeProvider currentTimeProvider, IComponentLogger emergencyLogger)
            : this(configuration, header, formatter, currentTimeProvider, new UTF8Encoding(true), emergencyLogger)
        {
        }

        public IntervalRollingFileTraceListener(FileRollingLoggerConfiguration configuration, [CanBeNull] object header, ILogMessageFormatter formatter, ICurrentTimeProvider currentTimeProvider, Encoding fileEncoding, IComponentLogger emergencyLogger)
            : this(configuration, header, formatter, emergencyLogger, new FileRoller(configuration.MakeFileRollerConfiguration(), currentTimeProvider, fileEncoding))
        {
        }

        /// <summary>
        /// Asks the roller for the writer first, which may close the current file and open a new
        /// one. It then writes the line and flushes, so each line reaches the file at once.
        /// </summary>
        public void Write(LogMessage message)
        {
            lock (_writerSync)
            {
                var writer = GetWriter();
                try
                {
                    writer.WriteLine(Format(message));
                    writer.Flush();
                }
                catch (ObjectDisposedException)
                {
                    // Ignore the exception because it should only occur in system shutdown
                }
            }
        }

        /// <summary>
        /// Disposes only the roller's current writer, and only if one was opened; the roller itself
        /// is not disposed, and before the first write nothing happens.
        /// </summary>
        public void Dispose()
        {
            lock (_writerSync)
            {
                var stream = _roller.Writer;
                if (stream == null)
                {
                    return;
                }
                stream.Dispose();
            }
        }

        private void OnAfterRoll(TextWriter textWriter)
        {
            WriteHeader(textWriter);
        }

        /// <summary>
        /// Writes the header object's text as a line into the new file and flushes it, so it lands
        /// before any log line; with no header nothing is written.
        /// </summary>
        private void WriteHeader(TextWriter writer)
        {
            if (_header != null)
            {
                writer.WriteLine(_header);
                writer.Flush();
            }
        }

        private StreamWriter GetWriter()
        {
            return _roller.RollIfNecessary();
        }

        private string Format(LogMessage message)
        {
            return _formatter.Format(message);
        }

        [CanBeNull]
        private readonly object _header;
        private readonly ILogMessageFormatter _formatter;
        private readonly IFileRoller _roller;
        private readonly object _writerSync;
    }
}
