using System.Xml.Linq;

namespace Enterprise.Configuration.Storage
{
	public static class XmlSubsetSerializerProviderExtensions
	{
		/// <summary>
		/// The subset's XML indented, an element a line, for logs.
		/// </summary>
		public static string SerializeSubsetFormatted(this IXmlSubsetSerializerProvider subsetSerializerProvider, object subset)
		{
			return XDocument.Parse(subsetSerializerProvider.SerializeSubset(subset)).ToString();
		}
	}
}
