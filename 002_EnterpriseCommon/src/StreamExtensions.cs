using System;
using System.IO;
using System.Text;
using Enterprise.Common.XmlSerialization;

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
        /// Copies the rest of the stream into <paramref name="destination"/>.
        /// </summary>
        public static void CarryAll(this Stream source, Stream destination)
        {
            source.StoppableCarryAll(destination, bytesCopied => false);
        }

        /// <summary>
        /// Writes the number in 8 bytes, low byte first.
        /// </summary>
        public static void WriteIn64(this Stream stream, long value)
        {
            using (var writer = new BinaryWriter(stream, Encoding.UTF8, true))
            {
                writer.Write(value);
            }
        }

        /// <summary>
        /// Reads a number written by <see cref="WriteIn64"/>.
        /// </summary>
        public static long ReadIn64(this Stream stream)
        {
            using (var reader = new BinaryReader(stream, Encoding.UTF8, true))
            {
                return reader.ReadInt64();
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

        /// <summary>
        /// Puts the stream at its start, so that it is read or copied whole.
        /// </summary>
        public static void SetStreamToProcessingSuitableState(this Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
        }

        /// <summary>
        /// Writes the time, as UTC, in 8 bytes; returns the stream, for the next write.
        /// </summary>
        public static Stream WriteUtcDateTime(this Stream stream, DateTime dateTime)
        {
            using (var writer = new BinaryWriter(stream, Encoding.UTF8, true))
            {
                writer.Write(dateTime.ToUniversalTime().Ticks);
            }
            return stream;
        }

        /// <summary>
        /// Reads a time written by <see cref="WriteUtcDateTime"/>, as UTC.
        /// </summary>
        public static DateTime ReadDateTime(this Stream stream)
        {
            using (var reader = new BinaryReader(stream, Encoding.UTF8, true))
            {
                return new DateTime(reader.ReadInt64(), DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// Writes the object as its XML, its length first; returns the stream, for the next write.
        /// </summary>
        public static Stream WriteObject(this Stream stream, IXmlSerializerProvider xmlSerializerProvider, object value)
        {
            using (var writer = new BinaryWriter(stream, Encoding.UTF8, true))
            {
                writer.Write(xmlSerializerProvider.Serialize(value));
            }
            return stream;
        }

        /// <summary>
        /// Reads an object written by <see cref="WriteObject"/>.
        /// </summary>
        public static T ReadObject<T>(this Stream stream, IXmlSerializerProvider xmlSerializerProvider)
        {
            using (var reader = new BinaryReader(stream, Encoding.UTF8, true))
            {
                return xmlSerializerProvider.Deserialize<T>(reader.ReadString());
            }
        }
    }
}
