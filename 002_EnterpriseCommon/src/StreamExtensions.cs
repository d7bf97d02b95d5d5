using System.IO;
using System.Text;

namespace Enterprise.Common
{
    /// <summary>
    /// Conversions between streams and text.
    /// </summary>
    public static class StreamExtensions
    {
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
