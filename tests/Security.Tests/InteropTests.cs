/*
 * Checks an adapter that exposes a .NET Stream through the COM IStream interface. Each test wraps
 * MemoryStreams, calls IStream methods, and compares the resulting bytes and reported counts with
 * the underlying stream; output values come back through unmanaged 8-byte buffers read with
 * Marshal.ReadInt64.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Enterprise.Common.Interop;
using Xunit;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace Security.Tests
{
    /// <summary>
    /// A .NET stream handed to COM code as an IStream.
    /// </summary>
    public sealed class InteropTests
    {
        [Fact]
        public void ComStreamReadsSeeksAndWritesThroughToTheStream()
        {
            var stream = new MemoryStream();
            stream.Write(new byte[] { 1, 2, 3, 4, 5 }, 0, 5);
            IStream comStream = new StreamToComStreamAdapter(stream);
            // Eight bytes hold the 64-bit position that Seek writes back; the finally block frees
            // them even when an assertion fails.
            IntPtr position = Marshal.AllocHGlobal(8);
            try
            {
                // Origin 0 counts from the start: the Write above left the position at 5, and this
                // moves it to 3.
                comStream.Seek(3, 0, position);
                Assert.Equal(3L, Marshal.ReadInt64(position));

                var buffer = new byte[4];
                // Asking for 4 bytes with only 2 left yields bytes 4 and 5, leaves the buffer's
                // tail zero and the position at 5.
                comStream.Read(buffer, 4, out uint read);
                Assert.Equal(2u, read);
                Assert.Equal(new byte[] { 4, 5, 0, 0 }, buffer);

                // Origin 1 is relative to the current position, so 5 - 1 = 4; the two-byte write
                // then replaces the last byte and grows the stream to 6 bytes.
                comStream.Seek(-1, 1, position);
                comStream.Write(new byte[] { 9, 9 }, 2, IntPtr.Zero);
                Assert.Equal(new byte[] { 1, 2, 3, 4, 9, 9 }, stream.ToArray());
            }
            finally
            {
                Marshal.FreeHGlobal(position);
            }
        }

        [Fact]
        public void CopyToCopiesOnlyTheCountAskedForAndACountWithAllBitsSetCopiesTheRest()
        {
            var source = new MemoryStream(new byte[] { 1, 2, 3, 4, 5 });
            var destination = new MemoryStream();
            IStream comSource = new StreamToComStreamAdapter(source);
            IStream comDestination = new StreamToComStreamAdapter(destination);
            IntPtr read = Marshal.AllocHGlobal(8);
            IntPtr written = Marshal.AllocHGlobal(8);
            try
            {
                comSource.CopyTo(comDestination, 3, read, written);
                Assert.Equal(new byte[] { 1, 2, 3 }, destination.ToArray());
                Assert.Equal(3L, Marshal.ReadInt64(read));
                Assert.Equal(3L, Marshal.ReadInt64(written));

                // The first copy left the source at 3, and -1 as a 64-bit count has all bits set,
                // so the remaining 2 bytes are appended; zero pointers skip the counts.
                comSource.CopyTo(comDestination, -1, IntPtr.Zero, IntPtr.Zero);
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, destination.ToArray());
            }
            finally
            {
                Marshal.FreeHGlobal(read);
                Marshal.FreeHGlobal(written);
            }
        }

        [Fact]
        public void StatReportsLengthAndAccessModeAndANullStreamIsAComError()
        {
            IStream readOnly = new StreamToComStreamAdapter(new MemoryStream(new byte[7], false));
            IStream readWrite = new StreamToComStreamAdapter(new MemoryStream());

            readOnly.Stat(out STATSTG readOnlyStat, StorageStatisticalDataFlag.NoName);
            readWrite.Stat(out STATSTG readWriteStat, StorageStatisticalDataFlag.NoName);

            Assert.Equal(7L, readOnlyStat.cbSize);
            // The stream built with writable set to false reports mode 0, the writable one 3.
            Assert.Equal(0, readOnlyStat.grfMode);
            Assert.Equal(3, readWriteStat.grfMode);
            Assert.Throws<COMException>(() => new StreamToComStreamAdapter(null));
        }
    }
}
