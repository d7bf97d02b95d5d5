/*
 * Packs several streams into one container stream and reads them back. The writer appends each
 * source as a 64-bit length prefix followed by its content, passed through an EncryptedStream with
 * a BufferXorCodec. The reader walks those prefixes from offset zero and yields each record as a
 * read-only SubStream window wrapped in the same codec. Every yielded SubStream shares the
 * container stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Enterprise.Common;
using Enterprise.ObjectStore;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
    public class StreamStorage : IStreamStorage
    {
        public IStreamStorageReader CreateStreamStorageReader(Stream storage)
        {
            return new StreamStorageReader(storage);
        }

        public IStreamStorageWriter CreateStreamStorageWriter(Stream storage)
        {
            return new StreamStorageWriter(storage);
        }
    }

    internal sealed class StreamStorageReader : IStreamStorageReader
    {
        private readonly Stream _stream;

        public StreamStorageReader(Stream stream)
        {
            _stream = stream;
            _stream.SetStreamToProcessingSuitableState();
        }

        /// <summary>
        /// Lazily yields one stream per record. Example: a 30-byte container whose first prefix
        /// says 10 yields bytes 8..17, then finds 12 bytes left, reads the second prefix at 18, and
        /// stops if that prefix asks for more than the 4 remaining bytes.
        /// </summary>
        public IEnumerable<Stream> GetStreams()
        {
            var position = 0L;

            // Fewer than 8 trailing bytes cannot hold a prefix, so iteration simply ends there.
            while (StreamHasEnoughData(position, 8))
            {
                _stream.Seek(position, SeekOrigin.Begin);
                var dataSize = _stream.ReadIn64();

                position += 8;
                // A record whose payload runs past the end of the container ends iteration without
                // an error.
                if (!StreamHasEnoughData(position, dataSize))
                {
                    yield break;
                }

                yield return new EncryptedStream(
                    new SubStream(position,
                        dataSize,
                        _stream),
                    new BufferXorCodec());
                position += dataSize;
            }
        }

        private bool StreamHasEnoughData(long position, long dataSize)
        {
            return _stream.Length - position >= dataSize;
        }
    }


    internal sealed class StreamStorageWriter : IStreamStorageWriter
    {
        private readonly Stream _stream;

        public StreamStorageWriter(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// Each call appends exactly one record. The prefix is the source's full Length, which is
        /// the framing GetStreams expects when records are read back in the same order.
        /// </summary>
        public void WriteStream(Stream stream)
        {
            _stream.WriteIn64(stream.Length);
            stream.SetStreamToProcessingSuitableState();
            new EncryptedStream(stream, new BufferXorCodec()).CarryAll(_stream);
        }
    }

    /// <summary>
    /// Read-only, non-resizable window of a given size over another stream, starting at a fixed
    /// offset. Position is relative to the window start.
    /// </summary>
    public class SubStream : Stream
    {
        private long _currentPosition;
        private readonly Stream _stream;
        private readonly long _subStreamBeginOffset;
        private readonly long _size;

        public SubStream(long subStreamBeginOffset, long size, Stream stream)
        {
            // Construction fails unless the whole window lies inside the underlying stream's
            // current length.
            Guard.CheckTrue(subStreamBeginOffset + size <= stream.Length,
                "Substream is outside");
            _subStreamBeginOffset = subStreamBeginOffset;
            _size = size;
            _stream = stream;

            _stream.Seek(subStreamBeginOffset, SeekOrigin.Begin);
        }

        public override void Flush()
        {
            _stream.Flush();
        }

        /// <summary>
        /// Offsets are translated into absolute offsets on the underlying stream. Example: with
        /// start 8 and size 10, Seek(-2, End) moves the underlying stream to 16 and sets Position
        /// to 8.
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin)
        {
            switch (origin)
            {
                case SeekOrigin.Begin:
                    _stream.Seek(offset + _subStreamBeginOffset, SeekOrigin.Begin);
                    Position = offset;
                    break;
                case SeekOrigin.Current:
                    _stream.Seek(offset, SeekOrigin.Current);
                    Position = Position + offset;
                    break;
                case SeekOrigin.End:
                    _stream.Seek(_subStreamBeginOffset + _size + offset, SeekOrigin.Begin);
                    Position = _size + offset;
                    break;
                default:
                    throw new InvalidEnumValueException(origin);
            }
            return Position;
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The underlying stream is re-seeked on every call, so several windows over one stream can
        /// be read alternately. Count is clamped to the bytes left in the window, for example 3
        /// when Position is 7 of 10. A short read from the underlying stream throws through Guard.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            _stream.Seek(_subStreamBeginOffset + Position, SeekOrigin.Begin);
            var actualLength = (int) Math.Min(count, Length - Position);
            Guard.CheckTrue(_stream.Read(buffer, offset, actualLength) == actualLength,
                "unexpected read result");
            Position = Position + actualLength;
            return actualLength;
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
            get { return _size; }
        }

        /// <summary>
        /// Setting Position only updates the field; Read applies it to the underlying stream.
        /// </summary>
        public override long Position
        {
            get { return _currentPosition; }
            set { _currentPosition = value; }
        }
    }
}
