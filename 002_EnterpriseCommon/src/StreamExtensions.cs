using System;
using System.IO;
using System.Text;

namespace Enterprise.Common
{
    /// <summary>
    /// Conversions between streams and text.
    /// </summary>
    public static class StreamExtensions
    {
        private const int CarryBufferSize = 64 * 1024;

        /// <summary>
        /// Copies the rest of the stream into <paramref name="destination"/>, telling
        /// <paramref name="shouldStopAfter"/> the bytes copied so far after each block; it stops early when that
        /// returns true.
        /// </summary>
        public static void StoppableCarryAll(this Stream source, Stream destination, Func<long, bool> shouldStopAfter)
        {
            var buffer = new byte[CarryBufferSize];
            long bytesCopied = 0;
            int bytesRead;
            while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                destination.Write(buffer, 0, bytesRead);
                bytesCopied += bytesRead;
                if (shouldStopAfter(bytesCopied))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Reads the stream to its end as text in the encoding; a byte-order mark, when told to look for
        /// one, picks the encoding instead.
        /// </summary>
        public static string ConvertToString(this Stream stream, Encoding encoding, bool detectEncodingFromByteOrderMarks)
        {
            using (var reader = new StreamReader(stream, encoding, detectEncodingFromByteOrderMarks))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// A stream at its start holding the text in the encoding, UTF-8 when none is given.
        /// </summary>
        public static Stream ConvertToStream(this string text, [NullIsOk] Encoding encoding)
        {
            return new MemoryStream((encoding ?? Encoding.UTF8).GetBytes(text));
        }
    }
}
