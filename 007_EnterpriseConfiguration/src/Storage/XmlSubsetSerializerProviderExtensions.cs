using System;
using System.Xml.Linq;
using Enterprise.Configuration.ClientHolder.Interfaces;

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

		/// <summary>
		/// True when the subset serializes as the default subset of its type does.
		/// </summary>
		public static bool IsSubsetDefault(this IXmlSubsetSerializerProvider subsetSerializerProvider, IDefaultSubsetProvider defaultSubsetProvider, object subset, Type subsetType)
		{
			return subsetSerializerProvider.CreateSubsetSerializer(subsetType).AreEqual(subset, defaultSubsetProvider.CreateDefaultSubset(subsetType));
		}
	}
}
