/*
 * A StreamWriter that keeps a running count of the bytes it has been given, so FileRoller can
 * check a file's size without asking the file system.
 */
namespace Enterprise.Logging.TraceListeners
{
    using System;
    using System.IO;
    using System.Text;

    public sealed class SizeCalculatingStreamWriter : StreamWriter
    {
        /// <summary>
        /// Size starts at the stream's current length, so reopening a file that already has content
        /// continues from its existing size.
        /// </summary>
        public SizeCalculatingStreamWriter(Stream stream, Encoding encoding, DateTime creationTime) : base(stream, encoding)
        {
            Size = stream.Length;
            CreationTime = creationTime;
        }

        public long Size { get; private set; }

        public DateTime CreationTime { get; }

        /// <summary>
        /// Counts bytes in the writer's encoding at write time, before buffering. In UTF-8, for
        /// example, the character é adds 2.
        /// </summary>
        public override void Write(char value)
        {
            base.Write(value);
            Size += Encoding.GetByteCount(new[] { value });
        }

        public override void Write(char[] buffer)
        {
            base.Write(buffer);
            Size += Encoding.GetByteCount(buffer);
        }

        public override void Write(char[] buffer, int index, int count)
        {
            base.Write(buffer, index, count);
            Size += Encoding.GetByteCount(buffer, index, count);
        }

        public override void Write(string value)
        {
            base.Write(value);
            // A null string writes nothing and adds nothing to the count.
            Size += value == null ? 0 : Encoding.GetByteCount(value);
        }

        /// <summary>
        /// Goes through the counting writes, because a runtime whose StreamWriter writes whole
        /// lines itself (Mono's) would otherwise leave lines uncounted.
        /// </summary>
        public override void WriteLine(string value)
        {
            Write(value);
            Write(CoreNewLine);
        }
    }
}
