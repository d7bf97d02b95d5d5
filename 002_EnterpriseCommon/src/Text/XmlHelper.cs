using System.Xml.Linq;

namespace Enterprise.Common.Text
{
    /// <summary>
    /// Formatting of XML text.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// The XML indented, an element a line.
        /// </summary>
        public static string ConvertToFormattedXml(string xml)
        {
            return XDocument.Parse(xml).ToString();
        }
    }
}
