/*
 * Strips the characters that XmlConvert rejects from a string and keeps valid surrogate pairs
 * whole.
 */
using System.Linq;
using System.Xml;

namespace Enterprise.Common.XmlSerialization
{
    public static class XmlStringExtensions
    {
        /// <summary>
        /// The text without the characters that XML 1.0 cannot hold; null stays null.
        /// </summary>
        public static string RemoveInvalidXmlCharacters(this string text)
        {
            // Fast path: a string with nothing to remove is returned as the same instance, with no
            // copy made.
            if (text == null || text.All(XmlConvert.IsXmlChar))
            {
                return text;
            }

            var result = new System.Text.StringBuilder(text.Length);
            for (int index = 0; index < text.Length; index++)
            {
                if (XmlConvert.IsXmlChar(text[index]))
                {
                    result.Append(text[index]);
                }
                else if (index + 1 < text.Length && XmlConvert.IsXmlSurrogatePair(text[index + 1], text[index]))
                {
                    // A high surrogate fails IsXmlChar on its own. When the next char completes a
                    // valid pair, both are copied and the index skips the low one. An unpaired
                    // surrogate is dropped.
                    result.Append(text, index, 2);
                    index++;
                }
            }

            return result.ToString();
        }
    }
}
