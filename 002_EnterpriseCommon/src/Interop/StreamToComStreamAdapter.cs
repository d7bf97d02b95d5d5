/*
 * Exposes a .NET Stream to COM callers through IStream, forwarding reads, writes, seeks, resizing
 * and size queries to the one stream given to the constructor. All calls share that stream's
 * position, so a Seek moves where the next Read or Write happens. CopyTo pulls data through the
 * same Read and pushes it into the destination IStream's Write. Optional COM out-pointers are
 * written only when non-zero. Commit, Revert, LockRegion, UnlockRegion and Clone throw
 * NotSupportedException.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace Enterprise.Common.Interop
{
    /// <summary>
    /// Wraps an existing Stream and exposes it as a COM IStream.
    /// </summary>
    [NullIsOkForMembers]
    public sealed class StreamToComStreamAdapter : IStream
    {
        private readonly Stream _stream;

        public StreamToComStreamAdapter(Stream stream)
        {
            if (stream == null)
            {
                // A null stream is rejected at construction with a COMException carrying a fixed
                // HRESULT, so every adapter always holds a stream.
                throw new COMException("stream", unchecked((int)0x80000005));
            }
            _stream = stream;
        }

        void IStream.Read(byte[] buffer, uint count, out uint bytesRead)
        {
            // A count above Int32.MaxValue is cut to Int32.MaxValue before the int cast.
            int length = (int)Math.Min(count, Int32.MaxValue);
            // Stream.Read may return fewer bytes than requested, and zero at the end of the
            // stream, and that number is reported unchanged.
            bytesRead = (uint)_stream.Read(buffer, 0, length);
        }

        void IStream.Write(byte[] buffer, uint count, IntPtr bytesWrittenPtr)
        {
            int length = (int)Math.Min(count, Int32.MaxValue);
            // Stream.Write either writes every byte or throws, so the clamped length is what gets
            // reported as written.
            _stream.Write(buffer, 0, length);
            if (bytesWrittenPtr != IntPtr.Zero)
            {
                Marshal.WriteInt32(bytesWrittenPtr, length);
            }
        }

        void IStream.Seek(long offset, uint origin, IntPtr newPositionPtr)
        {
            // A non-seekable stream makes Seek throw before the origin is even converted.
            if (!_stream.CanSeek)
            {
                throw new InvalidOperationException();
            }

            // The COM seek origins 0, 1 and 2 (set, current, end) map directly onto SeekOrigin
            // Begin, Current and End.
            var seekOrigin = (SeekOrigin)origin;
            long newPosition = _stream.Seek(offset, seekOrigin);
            if (newPositionPtr != IntPtr.Zero)
            {
                Marshal.WriteInt64(newPositionPtr, newPosition);
            }
        }

        void IStream.CopyTo(IStream stream, long count, IntPtr bytesReadPtr, IntPtr bytesWrittenPtr)
        {
            AdvancedGuard.CheckValuesNotNull(new { stream });
            
            // The count is unsigned for COM, so all bits set means the whole rest of the stream. The
            // buffer is reused for every pass.
            ulong bytesLeft = unchecked((ulong)count);
            // The buffer is never larger than needed, for example a count of 1000 gives a
            // 1000-byte buffer and a count of 200000 gives 81920 bytes, copied in passes of 81920,
            // 81920 and 36160.
            var buffer = new byte[Math.Min(bytesLeft, COPY_BUFFER_SIZE)];
            int bytesRead;
            long thisBytesRead = 0L;
            long thisBytesWritten = 0L;
            // The loop repeats until count bytes are copied or a read returns zero at the end of
            // the source stream.
            do
            {
                bytesRead = _stream.Read(buffer, 0, (int)Math.Min(bytesLeft, (ulong)buffer.Length));
                bytesLeft -= (ulong)bytesRead;
                if (bytesReadPtr != IntPtr.Zero)
                {
                    thisBytesRead += bytesRead;
                    Marshal.WriteInt64(bytesReadPtr, thisBytesRead);
                }
                if (bytesWrittenPtr != IntPtr.Zero)
                {
                    // Zeroing the counter before each Write means the value read back afterwards
                    // is only what this pass wrote, even if the destination leaves the pointer
                    // untouched.
                    Marshal.WriteInt64(bytesWrittenPtr, 0L);
                }
                // The write also runs on the final pass when zero bytes were read, and then writes
                // nothing.
                stream.Write(buffer, (uint)bytesRead, bytesWrittenPtr);
                if (bytesWrittenPtr != IntPtr.Zero)
                {
                    thisBytesWritten += Marshal.ReadInt64(bytesWrittenPtr);
                    // The running total replaces the per-pass value, so after the loop the pointer
                    // holds all bytes written.
                    Marshal.WriteInt64(bytesWrittenPtr, thisBytesWritten);
                }
            } while (bytesRead > 0 && bytesLeft > 0);
        }

        void IStream.SetSize(long value)
        {
            // Resizing goes straight to SetLength, so a stream that does not support it throws
            // from there.
            _stream.SetLength(value);
        }

        void IStream.Commit(StorageCommitConditions commitFlags)
        {
            throw new NotSupportedException();
        }

        void IStream.Revert()
        {
            throw new NotSupportedException();
        }

        void IStream.LockRegion(long offset, long count, uint lockType)
        {
            throw new NotSupportedException();
        }

        void IStream.UnlockRegion(long offset, long count, uint lockType)
        {
            throw new NotSupportedException();
        }

        void IStream.Stat(out STATSTG statstg, StorageStatisticalDataFlag statFlag)
        {
            // Only size, class id and access mode are filled, and the statFlag argument is
            // ignored. The class id is the GUID of the wrapped stream's runtime type.
            statstg = new STATSTG
                          {
                              cbSize = _stream.Length,
                              clsid = _stream.GetType().GUID
                          };
            // The three checks are mutually exclusive, so at most one of them sets grfMode.
            if (_stream.CanRead && !_stream.CanWrite) statstg.grfMode = SSTGM_READ;
            if (_stream.CanRead && _stream.CanWrite) statstg.grfMode = SSTGM_READWRITE;
            if (!_stream.CanRead && _stream.CanWrite) statstg.grfMode = SSTGM_WRITE;
        }

        void IStream.Clone(out IStream stream)
        {
            throw new NotSupportedException();
        }

        #region Constants
        private const int SSTGM_READ = 0x00000000;
        private const int SSTGM_WRITE = 0x00000001;
        private const int SSTGM_READWRITE = 0x00000003;
        /// <summary>
        /// Upper bound in bytes for the CopyTo buffer and for each copy pass.
        /// </summary>
        private const ulong COPY_BUFFER_SIZE = 81920;
        #endregion
    }    
}
