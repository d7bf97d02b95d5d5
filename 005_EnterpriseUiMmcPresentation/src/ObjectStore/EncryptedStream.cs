/*
 * A read-only wrapper stream that passes each block read from the inner stream through the codec
 * before returning it. Position, seeking, length and flushing all go straight to the inner stream.
 */
using System;
using System.IO;

namespace Enterprise.ObjectStore
{
    /// <summary>
    /// Reads another stream through a codec: a plain stream reads coded, a coded one reads plain. Seeking and the
    /// length are the other stream's.
    /// </summary>
    public sealed class EncryptedStream : Stream
    {
        private readonly Stream _stream;
        private readonly BufferXorCodec _codec;

        public EncryptedStream(Stream stream, BufferXorCodec codec)
        {
            _stream = stream;
            _codec = codec;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // Only the bytesRead bytes actually filled are coded. A short read near the end codes
            // just those bytes, and a read of zero at end of stream codes nothing.
            var bytesRead = _stream.Read(buffer, offset, count);
            _codec.Code(buffer, offset, bytesRead);
            return bytesRead;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return _stream.Seek(offset, origin);
        }

        public override void Flush()
        {
            _stream.Flush();
        }

        public override void SetLength(long value)
        {
            // Writing and resizing are refused, and CanWrite reports false to match.
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return _stream.CanSeek; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override long Length
        {
            get { return _stream.Length; }
        }

        public override long Position
        {
            get { return _stream.Position; }
            set { _stream.Position = value; }
        }
    }
}
